/*
 * The profile database over Mono.Data.Sqlite. Table and column names come from the code; every
 * value goes in as a parameter. The where-clause given to ReadFullTable is used as it is.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

public class DbAccess {
	SqliteConnection dbConnection;

	public DbAccess(string connectionString){
		dbConnection = new SqliteConnection(connectionString);
		dbConnection.Open();
	}

	public SqliteDataReader ReadFullTable(string table,string whereClause){
		SqliteCommand cmd = dbConnection.CreateCommand();
		cmd.CommandText = "SELECT * FROM "+table+" "+whereClause;
		return cmd.ExecuteReader();
	}

	public IDisposable UpdateInto(string table,string[] cols,int[] vals,string keyCol,string keyVal){
		SqliteCommand cmd = dbConnection.CreateCommand();
		string set = string.Empty;
		for(int i = 0;i<cols.Length;i++){
			set += (i>0?",":string.Empty)+cols[i]+"=@v"+i;
			cmd.Parameters.AddWithValue("@v"+i,vals[i]);
		}
		cmd.CommandText = "UPDATE "+table+" SET "+set+" WHERE "+keyCol+"=@key";
		cmd.Parameters.AddWithValue("@key",keyVal);
		cmd.ExecuteNonQuery();
		return cmd;
	}

	public IDisposable InsertIntoSpecific(string table,string[] cols,string[] vals){
		SqliteCommand cmd = dbConnection.CreateCommand();
		string names = string.Empty;
		string values = string.Empty;
		for(int i = 0;i<cols.Length;i++){
			names += (i>0?",":string.Empty)+cols[i];
			values += (i>0?",":string.Empty)+"@v"+i;
			cmd.Parameters.AddWithValue("@v"+i,vals[i]);
		}
		cmd.CommandText = "INSERT INTO "+table+" ("+names+") VALUES ("+values+")";
		cmd.ExecuteNonQuery();
		return cmd;
	}

	/// <summary>
	/// In one transaction, counts[i] goes to the row with aid i of the given key.
	/// </summary>
	public void TransactionUpdateInto(string table,List<int> counts,string keyCol,string keyVal){
		using(SqliteTransaction transaction = dbConnection.BeginTransaction())
		using(SqliteCommand cmd = dbConnection.CreateCommand()){
			cmd.Transaction = transaction;
			cmd.CommandText = "UPDATE "+table+" SET count=@count WHERE aid=@aid AND "+keyCol+"=@key";
			for(int i = 0;i<counts.Count;i++){
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@count",counts[i]);
				cmd.Parameters.AddWithValue("@aid",i);
				cmd.Parameters.AddWithValue("@key",keyVal);
				cmd.ExecuteNonQuery();
			}
			transaction.Commit();
		}
	}
}

-- Builds profile.bytes: sqlite3 profile.bytes < profile.sql
CREATE TABLE profile(userid TEXT, playerid INTEGER, weapenid INTEGER, current_score INTEGER, high_score INTEGER, career_round INTEGER, coin_count INTEGER, ads_watched INTEGER);
CREATE TABLE object_unlock(eid INTEGER, type INTEGER, userid TEXT);
CREATE TABLE achievement(aid INTEGER, count INTEGER, userid TEXT);
INSERT INTO profile VALUES('0', 0, 0, 0, 0, 0, 0, 0);
-- one row per achievementArray index (aid = AchievementType value; 10 has no member)
INSERT INTO achievement VALUES(0, 0, '0'), (1, 0, '0'), (2, 0, '0'), (3, 0, '0'), (4, 0, '0'), (5, 0, '0'), (6, 0, '0'), (7, 0, '0'), (8, 0, '0'), (9, 0, '0'), (10, 0, '0'), (11, 0, '0'), (12, 0, '0'), (13, 0, '0');

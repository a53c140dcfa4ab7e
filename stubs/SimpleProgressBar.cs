// Stand-in for the SimpleProgressBar plug-in: only its namespace is imported, nothing of it is called.
namespace SimpleProgressBar {
	// A namespace exists in an assembly only through a type in it.
	class Placeholder { }
}

// A small working replacement for the outside Persian shaping library the game used:
// that library also had this namespace, and the game's scripts still say "using PersianSupport;".

namespace PersianSupport
{
	// the game only needs the namespace to exist, and a namespace exists only when it holds a type
	internal static class namespacemarker
	{
	}
}

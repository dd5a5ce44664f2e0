// Stand-in for the TouchScript asset's namespace, which two scripts name but do not use.
namespace TouchScript.Gestures
{
}

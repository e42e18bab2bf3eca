// Stand-in for Android.OS.Bundle (Mono.Android): the saved-state bundle handed to Activity.OnCreate.
// The code only passes it along; nothing is ever saved here, so it carries no state.
namespace Android.OS
{
	public sealed class Bundle
	{
	}
}

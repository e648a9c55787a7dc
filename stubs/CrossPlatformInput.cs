// Stand-in for Unity Standard Assets' CrossPlatformInput: the on-screen move buttons and the
// engine's input axes are one here.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return UnityEngine.Input.GetAxis(name);
        }
    }
}

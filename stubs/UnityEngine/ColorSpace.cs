// Part of the Unity engine stand-in: ColorSpace.
namespace UnityEngine
{
    public enum ColorSpace { Uninitialized = -1, Gamma, Linear }
}

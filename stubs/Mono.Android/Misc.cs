// Stand-in for Android: the small types of the Android API that the app names.
namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Sp = 2 }
}

namespace Android.Graphics
{
    public struct Color
    {
        public static readonly Color DarkGray = new Color(unchecked((int)0xFF444444));
        public static readonly Color White = new Color(unchecked((int)0xFFFFFFFF));

        private readonly int _argb;

        private Color(int argb)
        {
            _argb = argb;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// On a phone this fixes up the ids of library resources; the app's ids here are final.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}

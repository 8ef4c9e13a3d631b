// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass (Unity engine). There is no Android
// here: as on a desktop player, calls do nothing and return default values.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) => default;
        public T Call<T>(string methodName, params object[] args) => default;
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

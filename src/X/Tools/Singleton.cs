/*
 * Static holder for one instance of T. Create builds it with Activator, allowing non-public
 * constructors, and replaces any existing instance. Instance stays null until Create is called and
 * again after Destroy.
 */
namespace X.Tools
{
    /// <summary>
    /// 单例基类
    /// </summary>
    public static class Singleton<T> where T : class
    {
        static Singleton()
        {
        }

        public static void Create()
        {
            _instance = (T)(System.Activator.CreateInstance(typeof(T), true));
        }

        private static T _instance;
        public static T Instance
        {
            get { return _instance; }
        }

        public static void Destroy()
        {
            _instance = null;
        }
    }
}

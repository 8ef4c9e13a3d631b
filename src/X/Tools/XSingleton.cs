namespace X.Tools
{
    /// <summary>
    /// Plain singleton: Instance is made on first use and kept for the whole run.
    /// </summary>
    public class XSingleton<T> where T : class, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}

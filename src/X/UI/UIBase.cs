using UnityEngine;

namespace X.UI
{
    /// <summary>
    /// Base of the UI panels. Appear shows the panel and then calls OnAppear; DisAppear hides it and
    /// then calls OnDisAppear. Init takes whatever the panel needs before it appears.
    /// </summary>
    public class UIBase : MonoBehaviour
    {
        public virtual void Init(params object[] parameters)
        {
        }

        public virtual void Appear()
        {
            gameObject.SetActive(true);
            OnAppear();
        }

        public virtual void DisAppear()
        {
            gameObject.SetActive(false);
            OnDisAppear();
        }

        public virtual void OnAppear()
        {
        }

        public virtual void OnDisAppear()
        {
        }
    }
}

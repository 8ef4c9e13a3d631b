using System;
using System.Collections.Generic;
using UnityEngine;
using X.Tools;

namespace X.UI
{
    /// <summary>
    /// Makes each panel once, from its view Resources/UI/&lt;panel type name&gt;, as a child of the
    /// UICanvas (named "&lt;type name&gt;(Clone)"), and returns that same panel afterwards. The view
    /// decides whether the new panel starts shown.
    /// </summary>
    public class XUIManager : XSingleton<XUIManager>
    {
        public Dictionary<Type, UIBase> _UIDict = new Dictionary<Type, UIBase>();
        public Stack<UIBase> _UIStack = new Stack<UIBase>();
        public Transform _canvas;

        public T GetUI<T>() where T : UIBase
        {
            UIBase ui;
            // A panel destroyed with its scene counts as missing and is made again.
            if (_UIDict.TryGetValue(typeof(T), out ui) && ui != null)
            {
                return (T)ui;
            }
            if (_canvas == null)
            {
                _canvas = GameObject.Find("UICanvas").transform;
            }
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/" + typeof(T).Name), _canvas);
            ui = go.GetComponent<T>();
            _UIDict[typeof(T)] = ui;
            return (T)ui;
        }

        /// <summary>
        /// Forgets the panels before a scene change; they stay in the scene, and the next GetUI
        /// makes new ones under the canvas found then.
        /// </summary>
        public void Free()
        {
            _UIDict.Clear();
            _UIStack.Clear();
            _canvas = null;
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): UnityEvent, and the UI text, image and button.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>Calls each listener; one that throws is printed, as Unity's console would.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Engine.Report(e, call.Target, call.Method.Name);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public float alphaHitTestMinimumThreshold;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

// Stand-in for Unity's player loop: plays frames over the scene's scripts as Unity does.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // One frame: Start once on each enabled script not yet started, then Update, then OnGUI.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] scripts = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour script in scripts)
            {
                if (script.enabled && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (string callback in new string[] { "Update", "OnGUI" })
            {
                foreach (MonoBehaviour script in scripts)
                {
                    if (script.enabled)
                    {
                        Call(script, callback);
                    }
                }
            }
            GUI.click = null;
        }

        // A click at a screen point, met by the next frame's OnGUI.
        public static void Click(float x, float y)
        {
            GUI.click = new float[] { x, y };
        }

        // Empties the scene and forgets the PlayerPrefs read, as a new start of the game would.
        public static void Clear()
        {
            GameObject.scene.Clear();
            GUI.click = null;
            PlayerPrefs.Forget();
        }

        // A script's exception is logged and the frame goes on.
        private static void Call(MonoBehaviour script, string callback)
        {
            MethodInfo method = script.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + script.GetType().Name + "." + callback + ": " + e.InnerException);
            }
        }
    }
}

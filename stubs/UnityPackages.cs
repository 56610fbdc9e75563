// A plain stand-in for the Unity packages that the scripts name.
using UnityEngine;

namespace TMPro { public class TMP_Text : Component { public string text; } }
namespace UnityEngine.UI { }
namespace Unity.Collections { }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action[] scenes;
        /// <summary>
        /// Unlike Unity, loads immediately.
        /// </summary>
        public static void LoadScene(int index) { Engine.scene.RemoveAll(g => !g.kept); scenes[index](); }
    }
}

using UnityEngine;

namespace InitScriptName {

    /// <summary>
    /// The player's gems and lives; it sits on "Main Camera", where ButtonBuy finds it.
    /// </summary>
    public class InitScript : MonoBehaviour {

        public int gems;
        public int lives;

        public void AddGems(int count) {
            gems += count;
            Debug.Log("Gems: " + gems);
        }

        public void AddLife(int count) {
            lives += count;
            Debug.Log("Lives: " + lives);
        }
    }
}

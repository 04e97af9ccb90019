/*
 * Keeps one persistent CoroutineRunner: the first to wake becomes Instance and survives scene
 * loads.
 */
using UnityEngine;

namespace MooseRunner.Internal.Helper
{
    public class CoroutineRunner : MonoBehaviour
    {
        public static CoroutineRunner Instance { get; private set; }

        private void Awake()
        {
            // A later copy destroys its whole GameObject, not just this component.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}

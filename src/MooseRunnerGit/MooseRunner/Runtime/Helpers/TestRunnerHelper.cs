/*
 * Provides a lazily created, scene-persistent TestRunnerHelper that exposes the CoroutineRunner
 * and TimeMonitorHelper found on it or its children. The Instance getter returns the cached object
 * if there is one. Otherwise it adopts one already in the scene, then tries instantiating the
 * Resources prefab, and as a last resort builds a GameObject with all three components. Awake
 * registers the first instance, marks it DontDestroyOnLoad and resolves the components, while
 * later copies are destroyed.
 */
using UnityEngine;

namespace MooseRunner.Internal.Helper
{
    public class TestRunnerHelper : MonoBehaviour
    {
        private static TestRunnerHelper instance;

        public static TestRunnerHelper Instance
        {
            get
            {
                if (instance != null)
                    return instance;

                // Try to find an existing instance in the scene
                var existingHelpers = UnityEngine.Object.FindObjectsByType<TestRunnerHelper>(FindObjectsSortMode.None);
                if (existingHelpers.Length > 0)
                {
                    // When several are found, the first in the unsorted result wins and the
                    // others' GameObjects are destroyed.
                    instance = existingHelpers[0];

                    if (existingHelpers.Length > 1)
                    {
                        Debug.LogWarning("Multiple TestRunnerHelper instances found! Using the first one.");
                        for (int i = 1; i < existingHelpers.Length; i++)
                        {
                            Destroy(existingHelpers[i].gameObject);
                        }
                    }

                    instance.InitializeComponents();
                    return instance;
                }

                // Try to load from Resources folder
                var prefab = UnityEngine.Resources.Load<GameObject>("TestrunnerHelperPrefab");
                if (prefab != null)
                {
                    // For an active prefab, Instantiate already runs Awake, which sets instance
                    // and resolves components; the next lines set them again.
                    instance = UnityEngine.Object.Instantiate(prefab).GetComponent<TestRunnerHelper>();
                    Debug.Log("TestrunnerHelperPrefab instantiated.");
                    instance.InitializeComponents();
                    return instance;
                }

                // Fallback: If no prefab, create manually
                var go = new GameObject("TestRunnerHelper");
                // The two helpers are added before TestRunnerHelper so that its Awake, which runs
                // inside AddComponent, finds them in InitializeComponents.
                go.AddComponent<CoroutineRunner>();
                go.AddComponent<TimeMonitorHelper>();
                instance = go.AddComponent<TestRunnerHelper>();
                return instance;
            }
        }

        public CoroutineRunner CoroutineRunnerInstance { get; private set; }
        public TimeMonitorHelper TimeMonitorHelperInstance { get; private set; }

        private void InitializeComponents()
        {
            // GetComponentInChildren also checks this GameObject itself, so each component may sit
            // on the root or on a child.
            CoroutineRunnerInstance = GetComponentInChildren<CoroutineRunner>();
            TimeMonitorHelperInstance = GetComponentInChildren<TimeMonitorHelper>();

            if (CoroutineRunnerInstance == null || TimeMonitorHelperInstance == null)
            {
                Debug.LogError("Missing components on RuntimeHelperPrefab!");
            }
        }

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
                InitializeComponents();
            }
            else if (instance != this)
            {
                Debug.LogWarning("Duplicate RuntimeHelper instance on '" + name + "' destroyed.");
                Destroy(gameObject);
            }
        }
    }
}

/*
 * Forwards Unity's FixedUpdate and Update callbacks to one pair of handlers set through Register,
 * on a singleton object kept across scene loads.
 */
using System;
using UnityEngine;

namespace MooseRunner.Internal.Helper
{
    public class TimeMonitorHelper : MonoBehaviour
    {
        private Action _onFixedUpdate;
        private Action _onUpdate;
        private static TimeMonitorHelper _instance;

        public static TimeMonitorHelper Instance
        {
            get => _instance;
            private set => _instance = value;
        }

        private void Awake()
        {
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

        /// <summary>
        /// Registers FixedUpdate and Update handlers.
        /// </summary>
        public void Register(Action OnFixedUpdate, Action OnUpdate)
        {
            // Each call replaces the previous handlers rather than adding to them; passing null
            // silences that callback, because the invokes below use ?.
            _onFixedUpdate = OnFixedUpdate;
            _onUpdate = OnUpdate;
            DontDestroyOnLoad(gameObject);  // Prevent destruction
        }

        private void FixedUpdate()
        {
            // Runs on the fixed physics timestep, so it may fire zero or several times per
            // rendered frame, unlike Update.
            _onFixedUpdate?.Invoke();
        }

        private void Update()
        {
            _onUpdate?.Invoke();
        }
    }
}

/*
 * Adds starting on a MonoBehaviour, forced completion and a done event to the Done flag.
 */
using System;
using UnityEngine;

namespace Tortetia.Utility.Animations {
    public interface IAnimation : IBackgroundTask {
        void Start(MonoBehaviour behaviour);
        void ForceComplete();
        event Action OnDone;
    }
}

/*
 * Minimal contract that exposes only whether a task has finished.
 */
namespace Tortetia.Utility.Animations {
    public interface IBackgroundTask {
        bool Done { get; }
    }
}

/*
 * On start, asks Firebase to check and fix its dependencies; once that check finishes, the
 * callback runs on Unity's main thread, keeps the default app instance if they are available, and
 * otherwise logs the status.
 */
using Firebase;
using Firebase.Extensions;
using UnityEngine;

public class FirebaseSDK : MonoBehaviour
{
    private FirebaseApp app;

    private void Start()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
        {
            DependencyStatus dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                app = FirebaseApp.DefaultInstance;
                Debug.Log("Firebase is ready to use.");
                return;
            }

            Debug.LogError(string.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
        });
    }
}

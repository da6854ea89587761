/*
 * Lets callers await a UnitWebRequest: its completed event settles a TaskCompletionSource, success
 * as a result and anything else as an exception carrying request.error.
 */
using System;
using System.Threading.Tasks;
using UnityEngine.Networking;

public static class UnityWebRequestExtensions
{
    // Completes when the request is done; throws when it did not succeed.
    public static Task SendWebRequestAsync(this UnityWebRequest request)
    {
        TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();

        request.SendWebRequest().completed += operation =>
        {
            if (request.result == UnityWebRequest.Result.Success)
            {
                completion.SetResult(true);
            }
            else
            {
                // Every result other than Success faults the task, such as a connection or HTTP
                // error.
                completion.SetException(new Exception(request.error));
            }
        };

        return completion.Task;
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Any API result whose status reports success, failure or cancellation.
    /// </summary>
    public interface Result
    {
        // Summary:
        // Returns a status for this result. The status can be used to check for any errors
        // that prevented the operation from succeeding, or if the result was a cancellation
        // of some type related to this operation.
        Status getStatus();
    }

    /// <summary>
    /// Receives the result R once a pending API call completes.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}

namespace Amazon.CognitoIdentity
{
    /// <summary>
    /// Generic callback delegate for asynchronous Cognito Identity methods.
    /// </summary>
    /// <typeparam name="TResponse">Response type that will be returned to the calling client
    /// within the AmazonCognitoIdentityResult object.</typeparam>
    /// <param name="result">The result object containing the response from a Cognito Identity request.</param>
    public delegate void AmazonCognitoIdentityCallback<TResponse>(AmazonCognitoIdentityResult<TResponse> result);
}

using System;

namespace com.selnevel.eos {

/// <summary>
/// Abnormal class 
/// Used in exception handling to set the generated while processing the command and error information
/// </summary>
[Serializable]
class EOSException : System.SystemException {

    /// <summary>
    /// Instance of error
    /// </summary>
    internal EOSError mError;

    /// <summary>
    /// Occurs to obtain the error information.
    /// </summary>
    /// <returns> Bug information </returns>
    internal virtual EOSError Error {
        get {
            return mError;
        }
    }

    /// <summary>
    /// And initializes an instance of EOSError for arguments
    /// </summary>
    /// <param name="inError"> Instance of bug information </param>
    internal EOSException(EOSError inError)
        : base(inError.ToString()) {
        mError = inError;
    }

    /// <summary>
    /// To argument judgment condition, and to satisfy the condition to initialize the exception class error type of SDK
    /// And error code if you are in the error EOS_ERR_UNKNOWN
    /// </summary>
    /// <param name="inCondition"> Conditional </param>
    internal static void throwIf_(bool inCondition)
    {
        if (inCondition) throw new EOSException(new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_UNKNOWN));
    }

    /// <summary>
    /// To argument judgment condition, and if the condition is satisfied throws an exception with the EOSError of the argument
    /// </summary>
    /// <param name="inCondition"> Conditional </param>
    /// <param name="inEOSError"> Instance of bug information </param>
    internal static void throwIf_(bool inCondition, EOSError inEOSError) {
        if (inCondition) throw new EOSException(inEOSError);
    }

    /// <summary>
    /// For arguments judge null, null If the conditions that initializes class with Exception error type of SDK error code EOS_ERR_MEM_ALLOC_FAILED
    /// </summary>
    /// <param name="inObject"> object </param>
    internal static void throwIfNull_(object inObject) {
        // A null object is reported as a memory allocation failure, not a null argument.
        if (inObject == null) throw new EOSException(new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, EOSError.EOS_ERR_MEM_ALLOC_FAILED));
    }

    /// <summary>
    /// object Arguments and the instance of EOSError is determined null, null If the conditions that initializes an instance of the EOSException class for the instance of EOSError
    /// </summary>
    /// <param name="inEOSError"> Instance of bug information </param>
    internal static void throwIfNull_(object inObject, EOSError inEOSError) {
        if (inObject == null) throw new EOSException(inEOSError);
    }

    /// <summary>
    /// If the conditions that initializes an instance of the EOSException class to argument instance of SDK error if an error other than 0 determines the error 
    /// </summary>
    /// <param name="inSDKError"> SDK error code </param>
    internal static void throwIfSDKError_(int inSDKError) {
        if (inSDKError != EOSError.EOS_ERR_OK) throw new EOSException(new EOSError(EOSError.ErrorType.EOS_ERR_TYPE_SDK, inSDKError));
    }

    /// <summary>
    /// If the conditions that initializes an instance of the EOSException class for determining the error arguments an instance of EOSError. 
    /// </summary>
    /// <param name="inEOSError"> Instance of bug information </param>
    internal static void throwIfEOSError_(EOSError inEOSError) {
        // Passing a null error throws a NullReferenceException rather than an EOSException.
        if (inEOSError.ErrorID != EOSError.EOS_ERR_OK) throw new EOSException(inEOSError);
    }
}

}

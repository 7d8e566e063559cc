// Stand-in for DevExpress.XtraEditors.DXErrorProvider (DevExpress editors library): the error
// information interface that PrireZa.ImportManager.Data.TransactionableObject implements, and
// the ErrorInfo it fills. Written from that caller.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// Kind of an error reported through ErrorInfo.
    /// </summary>
    public enum ErrorType
    {
        None,
        Default,
        Information,
        Warning,
        Critical
    }

    /// <summary>
    /// What an object reports about itself or one of its properties: the text and its kind.
    /// </summary>
    public class ErrorInfo
    {
        public ErrorInfo()
        {
            ErrorText = string.Empty;
            ErrorType = ErrorType.None;
        }

        public ErrorInfo(string errorText, ErrorType errorType)
        {
            ErrorText = errorText;
            ErrorType = errorType;
        }

        public string ErrorText { get; set; }

        public ErrorType ErrorType { get; set; }
    }

    /// <summary>
    /// Implemented by an object that reports errors for itself and for each of its properties.
    /// </summary>
    public interface IDXDataErrorInfo
    {
        void GetPropertyError(string propertyName, ErrorInfo info);

        void GetError(ErrorInfo info);
    }
}

using System;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// Helpers that read an exception's chain of inner exceptions.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// The innermost exception of the chain (the exception itself when it has no inner one).
        /// </summary>
        public static Exception GetInnermostException(this Exception ex)
        {
            if (ex == null)
            {
                return null;
            }
            Exception e = ex;
            while (e.InnerException != null)
            {
                e = e.InnerException;
            }
            return e;
        }

        /// <summary>
        /// The message of the innermost exception of the chain.
        /// </summary>
        public static string GetInnermostMessage(this Exception ex)
        {
            Exception e = GetInnermostException(ex);
            return e == null ? string.Empty : e.Message;
        }

        /// <summary>
        /// The messages of the exception and its inner exceptions, each with its source
        /// (see <see cref="WxException.GetErrorMessageWithSource"/>).
        /// </summary>
        public static string GetErrorMessageWithSource(this Exception ex)
        {
            return WxException.GetErrorMessageWithSource(ex);
        }
    }
}

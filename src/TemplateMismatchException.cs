using System;

namespace SBRMapping
{
    /// <summary>
    /// Thrown when no mapping template fits the request.
    /// </summary>
    public class TemplateMismatchException : Exception
    {
        public TemplateMismatchException(string message) : base(message)
        {
        }
    }
}

using System;

namespace BirtusEngine.GeneralExceptions
{
    /// <summary>
    /// Thrown by the engine with the provider's message.
    /// </summary>
    public class GeneralException : Exception
    {
        public GeneralException(string pstrMessage, Exception pobjInner) : base(pstrMessage, pobjInner)
        {
        }
    }
}

using System;

namespace GALRARIX.CommonClasses
{
    public class NotAllowedInDemoException : ExceptionBase
    {
        private string _errorDescription = "Операция недоступна в демо-режиме.";

        public NotAllowedInDemoException() : base(false) { }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.NotAllowedInDemo; }
        }

        /// <summary>
        /// Callers set their own text in an object initialiser; without it the general text stays.
        /// </summary>
        public override string ErrorDescription
        {
            get => _errorDescription;
            set => _errorDescription = value;
        }
    }
}

/*
 * Combines an error mask and a local code into one integer by joining their decimal digits, and
 * returns it only when it equals the value of a public field of this class, otherwise
 * UNKNOWN_ERROR.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Collections.Generic;

namespace Miretra.Errors
{
    public static class ErrorManager
    {
        private static List<int> listError = new List<int>();
        public const int UNKNOWN_ERROR= 99999;
       
        public const int NO_ERROR = 0;
        private static int globalCodeError;

        public static int GetErrorCode(int errorMask,int localCode)
        {
            String codeErrorString;
            // Filled once, on the first call, from the value of every public field found by
            // reflection.
            if(listError.Count==0)
                foreach(FieldInfo f in typeof(ErrorManager).GetFields())
                {
                    listError.Add((int)f.GetValue(null));
                
                }

            // Negative codes get a minus sign and a 00 pad, so mask 10 with local -3 gives -10003.
            if (localCode <0)
                codeErrorString = "-" + errorMask.ToString() + "00" + Math.Abs(localCode);
            else
                codeErrorString = errorMask.ToString() + localCode.ToString();

            int codeErrorInt = Convert.ToInt32(codeErrorString);
            if (listError.Contains(codeErrorInt))
                 globalCodeError= codeErrorInt;
            else
                return UNKNOWN_ERROR;
           
            return globalCodeError;
        }

        public enum ErrorMasks
        {
            API_ERROR = 10
        }

    }
}

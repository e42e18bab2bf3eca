/*
 * Holds one error as a local id and a mask id, each with its own text description. The constructor
 * sets all four values, and each property reads or replaces one of them without checks.
 */
using System.Diagnostics.Contracts;

namespace Miretra.Errors
{
    public class GlobalError
    {
        private int localErrorId;
        private int maskId;
        private string errorDescription;
        private string maskDescription;

        /// <summary>
        /// Arguments go straight into the fields, so null descriptions are kept as given.
        /// </summary>
        public GlobalError(int localErrorId, int maskId, string errorDescription,string maskDescription)
        {
            this.errorDescription = errorDescription;
            this.localErrorId = localErrorId;
            this.maskDescription = maskDescription;
            this.maskId = maskId;
           

        }


        public int LocalErrorId
        {
            get { return localErrorId; }
            set { localErrorId = value; }
        }

        public int MaskId
        {
            get { return maskId; }
            set { maskId = value; }
        }


        public string ErrorDescription
        {
            get { return errorDescription; }
            set { errorDescription = value; }
        }


        public string MaskDescription
        {
            get { return maskDescription; }
            set { maskDescription = value; }
        }


      
    }
}

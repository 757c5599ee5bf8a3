/*
 * Carries three plain values that describe a data change (its TypeOfChange, an affected code and
 * the number affected) and has no logic of its own.
 */
using DaltaVio.ORM;

namespace DaltaVio
{
    public class DataChange
    {


        private TypeOfChange executionType;
        public TypeOfChange ExecutionType
        {
            get { return executionType; }
            set { executionType = value; }
        }

        private int affectedCode;
        public int AffectedCode
        {
            get { return affectedCode; }
            set { affectedCode = value; }
        }

        private int numberofaffected;

        public int NumberOfAffected
        {
            get { return numberofaffected; }
            set { numberofaffected = value; }
        }



    }
}

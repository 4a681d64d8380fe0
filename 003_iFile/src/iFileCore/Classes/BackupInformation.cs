/*
 * Holds two strings, an address and a value, each kept in a private field behind a plain get/set
 * property.
 */
namespace iFile.iFileCore.Classes
{
    public class BackupInformation
    {
        string AddressVal;
        string ValueVal;

        public string address
        {
            set { AddressVal = value; }
            get { return AddressVal; }
        }

        public string value
        {
            set { ValueVal = value; }
            get { return ValueVal; }
        }


    }
}

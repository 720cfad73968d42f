/*
 * Holds one account's values as strings. AccountPrimo is computed on each read as AccountUltimo
 * minus Accountchange.
 */
namespace ECOConnect
{
    public class SaldoClass
    {
        /// <summary>
        /// Every field starts as "", which fails to parse, so AccountPrimo reads "0" until both
        /// change and ultimo hold numbers.
        /// </summary>
        private string _accountchange = "";
        private string _accountname = "";
        private string _accountnumber = "";
        private string _accountultimo = "";

        public string AccountName
        {
            get
            {
                return _accountname;
            }
            set
            {
                _accountname = value;
            }
        }
        public string AccountNumber
        {
            get
            {
                return _accountnumber;
            }
            set
            {
                _accountnumber = value;
            }
        }

        public string Accountchange
        {
            get
            {
                return _accountchange;
            }
            set
            {
                _accountchange = value;
            }
        }

        public string AccountUltimo
        {
            get
            {
                return _accountultimo;
            }
            set
            {
                _accountultimo = value;
            }
        }

        public string AccountPrimo
        {
            get
            {
                decimal a;
                decimal b;
                // Both strings are parsed with the current culture's number format. If either
                // fails, for example because it is empty or uses another decimal separator, the
                // result is "0". Example: ultimo "1500" and change "200" give "1300".
                if (decimal.TryParse(_accountchange, out a) && decimal.TryParse(_accountultimo, out b))
                {
                    return System.Convert.ToString(b - a);
                }
                else
                {
                    return "0";
                }
            }
        }

    }
}

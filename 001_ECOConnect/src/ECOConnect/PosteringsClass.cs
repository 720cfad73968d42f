/*
 * Holds one posting's values as plain strings. The only logic is in the Dato getter, which trims a
 * time part off the stored value.
 */
namespace ECOConnect
{
    class PosteringsClass
    {
        /// <summary>
        /// Every backing field starts as an empty string, so each getter returns "" instead of null
        /// until it is set.
        /// </summary>
        private string _amount = "";
        private string _billagsnr = "";
        private string _dato = "";
        private string _desciption = "";
        private string _kontonr = "";
        private string _name = "";

        public string Kontonr
        {
            get
            {
                return _kontonr;
            }
            set
            {
                _kontonr = value;
            }
        }
        public string Dato
        {
            get
            {
                // Keeps only the text before the first 'T' and stores it back, so
                // "yyyy-MM-ddTHH:mm:ss" reads as "yyyy-MM-dd". A value without 'T' comes back
                // unchanged.
                _dato = _dato.Split('T')[0];
                return _dato;
            }
            set
            {
                _dato = value;
            }
        }

        public string Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
            }
        }
        public string Desciption
        {
            get
            {
                return _desciption;
            }
            set
            {
                _desciption = value;
            }
        }
        public string Billagsnr
        {
            get
            {
                return _billagsnr;
            }
            set
            {
                _billagsnr = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }
}

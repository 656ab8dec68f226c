/*
 * Holds ten text values that describe one product, each as a pd_ property that reads and writes
 * its own private field with no other logic. Values go out exactly as they came in, with no
 * validation, trimming or formatting, and no property changes another.
 */
using System.Windows.Forms;
using WelraVia;
namespace WelraVia
{
    public class Product
    {
        /// <summary>
        /// The constructor sets nothing, so every property reads null until a value is assigned,
        /// and code that reads one must handle null.
        /// </summary>
        public Product()
        {
        }

        /// <summary>
        /// Each backing field is private, so its pd_ property is the only way to read or change the
        /// stored value.
        /// </summary>
        private string title;

        public string pd_title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        private string version;

        public string pd_version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        private string buyUrl;

        public string pd_buyurl
        {
            get
            {
                return buyUrl;
            }
            set
            {
                buyUrl = value;
            }
        }

        private string sales;

        public string pd_sales
        {
            get
            {
                return sales;
            }
            set
            {
                sales = value;
            }
        }

        private string support;

        public string pd_support
        {
            get
            {
                return support;
            }
            set
            {
                support = value;
            }
        }

        private string helpUrl;

        public string pd_helpurl
        {
            get
            {
                return helpUrl;
            }
            set
            {
                helpUrl = value;
            }
        }

        /// <summary>
        /// pd_support_url has its own field, separate from pd_support, so setting one leaves the
        /// other unchanged.
        /// </summary>
        private string supportUrl;

        public string pd_support_url
        {
            get
            {
                return supportUrl;
            }
            set
            {
                supportUrl = value;
            }
        }


        private string aboutUrl;

        public string pd_about_url
        {
            get
            {
                return aboutUrl;
            }
            set
            {
                aboutUrl = value;
            }
        }
        private string contactUrl;

        public string pd_contact_url
        {
            get
            {
                return contactUrl;
            }
            set
            {
                contactUrl = value;
            }
        }

        /// <summary>
        /// As with the other setters, null, empty or repeated assignments are stored as given, and
        /// the last one wins.
        /// </summary>
        private string demoUrl;

        public string pd_demo_url
        {
            get
            {
                return demoUrl;
            }
            set
            {
                demoUrl = value;
            }
        }
    }
}

/*
 * Reports how many days remain on a locally installed license, using the engine reached through
 * PervasiveDTI. GetDaysUntilExpiration starts the client and connects to the local server,
 * retrying if needed. It fetches product information as XML and passes it to
 * GetProductInformationFromXml, which turns it into a products object. It then checks every
 * license of every product for code PERVASIVE_10_CODE, turns each stamp into a date, keeps the
 * largest remaining day count and stops the client.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Threading;

namespace PelvoVia
{
    class LicenseChecker
    {

        #region Class fields
        /// <summary>
        /// License time stamps count days from this date, so a stamp of 366 gives 1 January 2001.
        /// </summary>
        private readonly DateTime STARTDATE = new DateTime(2000, 1, 1);
        private const short P_OK = 0;
        private const int RETRY_COUNT = 10;
        private const int SLEEP_TIME = 5000;
        private const string PERVASIVE_10_CODE = "326";
        #endregion

        #region Class methods
        public int GetDaysUntilExpiration()
        {
            uint pvTransactionHandle = 0;
            int localHandle;
            short status = 0;

            // Stays -1 when starting, connecting or fetching products fails, or when no matching
            // license has a positive stamp, so callers can tell that apart from 0.
            int daysLeft = -1;
            products productArray = new products();

            //Initialize the client
            status = PervasiveDTI.PvStart(pvTransactionHandle);

            if (status == P_OK)
            {
                int count = 0;
                //Connect (and retry if necessary).
                do
                {
                    status = PervasiveDTI.PvConnectServer("localhost", "", "", out localHandle);

                    if (status == P_OK) break;

                    Thread.Sleep(SLEEP_TIME);

                    // Each failed attempt sleeps SLEEP_TIME first, and count reaches RETRY_COUNT
                    // on the eleventh failure, so giving up takes eleven attempts and about 55
                    // seconds.
                    if (count >= RETRY_COUNT) return -1;
                    count++;
                } while (status != P_OK);

                if (status == P_OK)
                {
                    //Create a string buffer in which to store the current products information.
                    StringBuilder productsInfo = new StringBuilder(50000);
                    // Tells the call the buffer holds 49,999 characters, one less than its
                    // capacity, and is passed by ref so the call can change it.
                    uint dataBufferLen = (uint)(productsInfo.Capacity - 1);

                    //Get the current products information.
                    status = PervasiveDTI.PvGetProductsInfo(localHandle, productsInfo, ref dataBufferLen);

                    //Load the product information into a ProductsArray.
                    if (status == P_OK)
                    {
                        productArray = GetProductInformationFromXml(productsInfo.ToString());
                    }
                }

                //Get the time stamp for the Pervasive 10 product
                if ((status == P_OK) && (productArray.Items.Length > 0))
                {
                    for (int i = 0; i < productArray.Items.Length; i++)
                    {
                        for (int j = 0; j < productArray.Items[i].licenses.Length; j++)
                        {
                            int timeStamp = 0;
                            productsProductLicense license = productArray.Items[i].licenses[j];
                            if (license.productCode == PERVASIVE_10_CODE)
                            {
                                timeStamp = int.Parse(license.timeStamp);
                                if (timeStamp > 0)
                                {
                                    DateTime expirationDate = STARTDATE.AddDays(timeStamp);
                                    TimeSpan daysDifference = expirationDate - DateTime.Today;

                                    int dayInt = 0;
                                    // A license that has expired or expires today counts as 0 days
                                    // rather than a negative number, so a matched license never
                                    // leaves daysLeft at -1.
                                    if (daysDifference.Days > 0)
                                    {
                                        dayInt = daysDifference.Days;
                                    }

                                    // When several licenses match, the one that lasts longest
                                    // wins.
                                    if (dayInt > daysLeft)
                                    {
                                        daysLeft = dayInt;
                                    }
                                }
                            }
                        }
                    }
                }

                //Stop the client
                status = PervasiveDTI.PvStop(ref pvTransactionHandle);
            }
            return daysLeft;
        }

        /// <summary>
        /// Deserialize the parsed XML string into a products object.
        /// </summary>
        /// <param name="xml">The string parsed from the Products XML.</param>
        /// <returns>A products object containing the installed Pervasive product licenses.</returns>
        private products GetProductInformationFromXml(string xml)
        {
            products productInformation = new products();

            //Deserialize
            XmlSerializer ser = new XmlSerializer(typeof(products));
            // The XML root must map to products, otherwise Deserialize throws and the exception
            // reaches the caller of GetDaysUntilExpiration.
            productInformation = (products)ser.Deserialize(new StringReader(xml));

            return productInformation;
        }
        #endregion Class methods
    }
}

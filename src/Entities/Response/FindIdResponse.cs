/*
 * Output of a find-by-id lookup. The constructor fills every list with an empty instance so
 * callers can add to them without null checks, and Asset pairs an nId with a serial number and a
 * tag.
 */
using System.Collections.Generic;

namespace Entities.Response
{
    public class FindIdResponse
    {

        public FindIdResponse()
        {
            IdCollection = new List<object>();
            ValueCollection = new List<Asset>();
            NotAvaliableCollection = new List<object>();
            NotFoundCollection = new List<object>();
        }

        public List<object> IdCollection { get; set; }
        public List<Asset> ValueCollection { get; set; }
        public List<object> NotFoundCollection { get; set; }

        public List<object> NotAvaliableCollection { get; set; }
    }

    public class Asset
    {
        public int nId { get; set; }
        public string SerialNumber { get; set; }
        public string Tag { get; set; }
    }
}

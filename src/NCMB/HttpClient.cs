/*
 * Callback type receiving an HTTP status code, response text and any exception.
 */
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

namespace NCMB {
	internal delegate void HttpClientCallback(int statusCode, string responseData, NCMBException e);

}

/*
 * Looks up location data for an IP address by downloading JSON from the configured lookup URL with
 * the address appended. It returns latitude and longitude converted from degrees to radians.
 */
using Newtonsoft.Json;
using System;

namespace CALRIBEX.LANVARO.Net
{
    public class IPDataResponse
    {
        public double latitude { get; set; }

        public double longitude { get; set; }

        public string organisation { get; set; }
    }

    public class IPData
    {
        public static IPDataResponse GetIPInfo(string ipAddress)
        {
            string url = $"{Application.Current.Configuration.Environment.IPDataUrl}{ipAddress}";
            var client = new System.Net.WebClient();
            var result = client.DownloadString(url);
            var coordinates = JsonConvert.DeserializeObject<IPDataResponse>(result);
            // Degrees to radians: 90 becomes π/2, about 1.5708.
            coordinates.latitude = (coordinates.latitude * Math.PI) / 180;
            coordinates.longitude = (coordinates.longitude * Math.PI) / 180;
            return coordinates;
        }
    }
}

using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using TalriRen.Utilities;

namespace TalriRen.Utilities.Services
{
    /// <summary>
    /// The forecasts the server keeps per place: the weather icon code and the day's high and
    /// low (Celsius).
    /// </summary>
    public static class WeatherService
    {
        public sealed class Forecast
        {
            public int Code { get; set; }

            public double? High { get; set; }

            public double? Low { get; set; }
        }

        /// <summary>
        /// Calls action with tomorrow's weather code for the place when the server has a forecast
        /// for it; a failed call is reported.
        /// </summary>
        public static async Task GetTomorrowWeatherAsync(string latitude, string longitude, Action<int> action)
        {
            try
            {
                var forecast = await GetForecastAsync("tomorrow", latitude, longitude);
                if (forecast != null && action != null)
                {
                    action(forecast.Code);
                }
            }
            catch (Exception ex) when (ex is WebException || ex is FormatException)
            {
                ExceptionReportingHelper.Report(ex);
            }
        }

        /// <summary>
        /// The forecast of day ("today" or "tomorrow") for the place, or null when the server has
        /// none. Coordinates may be written in the device's culture ("52,5").
        /// </summary>
        internal static async Task<Forecast> GetForecastAsync(string day, string latitude, string longitude)
        {
            var response = await TFMAPI.GetForecastAsync(day, Coordinate(latitude), Coordinate(longitude));
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            TFMAPI.EnsureSuccess(response);
            var json = JObject.Parse(response.Content);
            return new Forecast { Code = (int)json["code"], High = (double?)json["high"], Low = (double?)json["low"] };
        }

        static string Coordinate(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw new FormatException("Not a coordinate: " + text);
            }
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}

// Stands in for Mono.Android's Android.Locations.Location (android.location.Location): a plain fix whose values are set
// by whoever makes it (the LocationManager stand-in, a test). Setting accuracy, altitude or bearing marks it present,
// as Android does; distances are computed on the WGS84 ellipsoid (Vincenty's inverse formula), as Android does.
using System;
using Android.Runtime;

namespace Android.Locations
{
	[Register ("android/location/Location", DoNotGenerateAcw = true)]
	public partial class Location : Java.Lang.Object
	{
		float accuracy;
		double altitude;
		float bearing;

		public Location (string provider)
		{
			Provider = provider;
		}

		/// <summary>A copy of l, as Android's copy constructor makes it.</summary>
		public Location (Location l)
		{
			Provider = l.Provider;
			Latitude = l.Latitude;
			Longitude = l.Longitude;
			Time = l.Time;
			ElapsedRealtimeNanos = l.ElapsedRealtimeNanos;
			Speed = l.Speed;
			accuracy = l.accuracy;
			HasAccuracy = l.HasAccuracy;
			altitude = l.altitude;
			HasAltitude = l.HasAltitude;
			bearing = l.bearing;
			HasBearing = l.HasBearing;
		}

		public virtual string Provider { get; set; }

		public virtual double Latitude { get; set; }

		public virtual double Longitude { get; set; }

		/// <summary>UTC time of the fix, in milliseconds since 1970.</summary>
		public virtual long Time { get; set; }

		public virtual long ElapsedRealtimeNanos { get; set; }

		public virtual float Speed { get; set; }

		public virtual bool HasAccuracy { get; private set; }

		public virtual float Accuracy {
			get => accuracy;
			set { accuracy = value; HasAccuracy = true; }
		}

		public virtual bool HasAltitude { get; private set; }

		public virtual double Altitude {
			get => altitude;
			set { altitude = value; HasAltitude = true; }
		}

		public virtual bool HasBearing { get; private set; }

		public virtual float Bearing {
			get => bearing;
			set { bearing = value; HasBearing = true; }
		}

		/// <summary>The distance in metres to dest.</summary>
		public virtual float DistanceTo (Location dest)
		{
			var results = new float [1];
			DistanceBetween (Latitude, Longitude, dest.Latitude, dest.Longitude, results);
			return results [0];
		}

		/// <summary>Writes the distance in metres between the two points to results[0].</summary>
		public static void DistanceBetween (double startLatitude, double startLongitude, double endLatitude, double endLongitude, float [] results)
		{
			const double a = 6378137.0, b = 6356752.3142, f = (a - b) / a;
			double L = ToRadians (endLongitude - startLongitude);
			double U1 = Math.Atan ((1 - f) * Math.Tan (ToRadians (startLatitude)));
			double U2 = Math.Atan ((1 - f) * Math.Tan (ToRadians (endLatitude)));
			double sinU1 = Math.Sin (U1), cosU1 = Math.Cos (U1), sinU2 = Math.Sin (U2), cosU2 = Math.Cos (U2);
			double lambda = L, sinSigma = 0, cosSigma = 0, sigma = 0, cosSqAlpha = 0, cos2SM = 0;
			for (int iter = 0; iter < 20; iter++) {
				double lambdaOrig = lambda, sinLambda = Math.Sin (lambda), cosLambda = Math.Cos (lambda);
				double t1 = cosU2 * sinLambda, t2 = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
				sinSigma = Math.Sqrt (t1 * t1 + t2 * t2);
				cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
				sigma = Math.Atan2 (sinSigma, cosSigma);
				double sinAlpha = sinSigma == 0 ? 0 : cosU1 * cosU2 * sinLambda / sinSigma;
				cosSqAlpha = 1 - sinAlpha * sinAlpha;
				cos2SM = cosSqAlpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha;
				double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
				lambda = L + (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SM + C * cosSigma * (-1 + 2 * cos2SM * cos2SM)));
				if (Math.Abs (lambda - lambdaOrig) < 1.0e-12)
					break;
			}
			double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
			double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
			double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
			double deltaSigma = B * sinSigma * (cos2SM + B / 4 * (cosSigma * (-1 + 2 * cos2SM * cos2SM)
					- B / 6 * cos2SM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SM * cos2SM)));
			results [0] = (float) (b * A * (sigma - deltaSigma));
		}

		static double ToRadians (double degrees) => degrees * Math.PI / 180;
	}
}

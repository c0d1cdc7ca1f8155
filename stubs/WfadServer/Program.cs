// Replaces the WFAD REST server that MelveTia's MelveTia.WfadClient calls: an in-memory ASP.NET
// Core minimal API, seeded from seed.json (accepted API key and secret, shelters, breeds, sponsors,
// donation card text). Users, dogs, workouts and devices come from the app.
// Points and levels (this server's own rule): one point per whole minute of the user's saved walks;
// CurrentLevel = points / 100 + 1, PointsTowardsNextLevel = points % 100, PointsNeededForNextLevel = 100;
// ActiveWalker is "YES" while the user's WorkoutState is STARTED or STOPPED; DogName is a dog of the user.
using System.Globalization;
using System.Text.RegularExpressions;
using MelveTia;
using Newtonsoft.Json;

namespace WfadServer;

public static class Program
{
    /// <summary>Every confirmation link printed so far (the mails this server would send).</summary>
    public static readonly List<string> ConfirmationLinks = new();

    public static void Main(string[] args) => Create(args).Run();

    /// <summary>Starts a fresh server on a free loopback port; returns it and its base URL (".../api/").</summary>
    public static async Task<(WebApplication App, string BaseUrl)> Start()
    {
        var app = Create(new[] { "--urls", "http://127.0.0.1:0" });
        await app.StartAsync();
        return (app, app.Urls.First() + "/api/");
    }

    class Seed
    {
        public string APIKey { get; set; }
        public string Secret { get; set; }
        public List<apiShelters> Shelters { get; set; }
        public List<apiBreeds> Breeds { get; set; }
        public List<apiSponsor> Sponsors { get; set; }
        public apiDonationCardText DonationCardText { get; set; }
    }

    static readonly string[] ActiveStates = { "STARTED", "STOPPED" };

    static IResult Json(object o) => Results.Text(JsonConvert.SerializeObject(o), "application/json");
    static IResult Found(object o) => o == null ? Results.NotFound() : Json(o);
    static IResult Raw(string s) => Results.Text(s, "text/plain");
    static async Task<T> Body<T>(HttpRequest r) => JsonConvert.DeserializeObject<T>(await new StreamReader(r.Body).ReadToEndAsync());
    static string NewId() => Guid.NewGuid().ToString("N")[..10];
    static bool Is(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    static double Num(string s) => double.TryParse(s?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
    static bool NotDeleted(apiDogs d) => d.DeletedTimeStamp.Year <= 1753;

    static string Replace<T>(List<T> list, T item, Func<T, string> id)
    {
        var i = list.FindIndex(x => id(x) == id(item));
        if (i < 0) return "EXCEPTION: ObjectId Does Not Exist";
        list[i] = item;
        return "SUCCESS";
    }

    /// <summary>Great-circle angle between two points (enough to compare distances).</summary>
    static double Distance(double lat1, double lng1, double lat2, double lng2)
    {
        static double R(double d) => d * Math.PI / 180;
        var a = Math.Pow(Math.Sin(R(lat2 - lat1) / 2), 2) + Math.Cos(R(lat1)) * Math.Cos(R(lat2)) * Math.Pow(Math.Sin(R(lng2 - lng1) / 2), 2);
        return 2 * Math.Asin(Math.Sqrt(a));
    }

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        Seed seed;
        using (var s = new StreamReader(typeof(Program).Assembly.GetManifestResourceStream("seed.json")))
            seed = JsonConvert.DeserializeObject<Seed>(s.ReadToEnd());
        var shelters = seed.Shelters;
        var tokens = new HashSet<string>();
        var users = new List<apiUsers>();
        var dogs = new List<apiDogs>();
        var workouts = new List<apiWorkoutHistory>();
        var devices = new List<apiDeviceInfo>();
        var gate = new SemaphoreSlim(1, 1);

        apiUsers User(string key) => users.FirstOrDefault(u => Is(u.email, key) || Is(u.username, key) || u.objectId == key);

        void SendLink(HttpRequest r, apiUsers u, string to)
        {
            u.emailVerified = "false";
            var link = $"{r.Scheme}://{r.Host}{r.PathBase}/api/ConfirmEmail/{u.objectId}";
            lock (ConfirmationLinks) ConfirmationLinks.Add(link);
            Console.WriteLine($"Confirmation mail to {to}: {link}");
        }

        apiUserPointsAndLevel Points(apiUsers u)
        {
            var points = (int)workouts.Where(w => w.User == u.objectId).Sum(w => Num(w.TotalWorkoutMinutes));
            return new apiUserPointsAndLevel
            {
                UserObjectId = u.objectId, FirstName = u.FirstName, ShelterName = u.ShelterName ?? "",
                ActiveWalker = ActiveStates.Contains(u.WorkoutState) ? "YES" : "NO",
                DogName = dogs.FirstOrDefault(d => Is(d.OwnerEmail, u.email) && NotDeleted(d))?.Name ?? "",
                TotalPoints = points.ToString(), CurrentLevel = (points / 100 + 1).ToString(),
                PointsTowardsNextLevel = (points % 100).ToString(), PointsNeededForNextLevel = "100"
            };
        }

        IResult Ranks(IEnumerable<apiUsers> us, int size, int page) =>
            Json(us.Select(Points).OrderByDescending(p => int.Parse(p.TotalPoints)).Skip((page - 1) * size).Take(size).ToList());

        // One request at a time; every call but Auth and the confirmation link needs a token from Auth.
        app.Use(async (c, next) =>
        {
            await gate.WaitAsync();
            try
            {
                var path = c.Request.Path.Value.TrimEnd('/');
                var auth = c.Request.Headers.Authorization.ToString();
                if (Is(path, "/api/Auth") || path.StartsWith("/api/ConfirmEmail/", StringComparison.OrdinalIgnoreCase)
                    || auth.StartsWith("Bearer ") && tokens.Contains(auth[7..]))
                    await next(c);
                else
                    c.Response.StatusCode = 401;
            }
            finally { gate.Release(); }
        });

        app.MapPost("/api/Auth", async (HttpRequest r) =>
        {
            var a = await Body<apiAuth>(r);
            if (a?.APIKey != seed.APIKey || a.Secret != seed.Secret) return Results.Unauthorized();
            var token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return Raw(token);
        });

        app.MapGet("/api/Users2/{key}", (string key) => Found(User(key)));
        app.MapPost("/api/Users2", async (HttpRequest r) =>
        {
            var u = await Body<apiUsers>(r);
            u.objectId = NewId();
            users.Add(u);
            SendLink(r, u, u.email);
            return Json(u.objectId + "|SUCCESS");
        });
        app.MapPut("/api/Users2", async (HttpRequest r) =>
        {
            var u = await Body<apiUsers>(r);
            var old = users.FirstOrDefault(x => x.objectId == u.objectId);
            if (old != null) u.emailVerified = Is(old.email, u.email) ? old.emailVerified : "false";
            return Json(Replace(users, u, x => x.objectId));
        });
        app.MapGet("/api/VerifyEmail/{email}", (string email) => Found(User(email)));
        app.MapGet("/api/ValidateEmail/{email}", (string email) => Json(Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$") ? "VALID" : ""));
        app.MapGet("/api/ResendConfirmationEmail/{username}/{to}", (HttpRequest r, string username, string to) =>
        {
            var u = User(username);
            if (u == null) return Results.NotFound();
            SendLink(r, u, to);
            return Raw("SUCCESS");
        });
        app.MapGet("/api/ConfirmEmail/{id}", (string id) =>
        {
            var u = users.FirstOrDefault(x => x.objectId == id);
            if (u == null) return Results.NotFound();
            u.emailVerified = "true";
            return Raw("Your e-mail address is confirmed.");
        });

        app.MapGet("/api/DogsByOwnerEmail/ActiveDogs/{email}", (string email) => Json(dogs.Where(d => Is(d.OwnerEmail, email) && NotDeleted(d)).ToList()));
        app.MapPost("/api/Dogs", async (HttpRequest r) =>
        {
            var d = await Body<apiDogs>(r);
            d.objectId = NewId();
            dogs.Add(d);
            return Json(d.objectId);
        });
        app.MapPut("/api/Dogs", async (HttpRequest r) => Json(Replace(dogs, await Body<apiDogs>(r), d => d.objectId)));
        app.MapDelete("/api/Dogs/{id}", (string id) => { dogs.RemoveAll(d => d.objectId == id); return Json("SUCCESS"); });

        app.MapPost("/api/Workouts2", async (HttpRequest r) =>
        {
            var w = await Body<apiWorkoutHistory>(r);
            if (workouts.Any(x => x.objectId == w.objectId)) return Json("EXCEPTION: Duplicate ObjectId");
            workouts.Add(w);
            return Json("SUCCESS");
        });
        app.MapPut("/api/Workouts2", async (HttpRequest r) => Json(Replace(workouts, await Body<apiWorkoutHistory>(r), w => w.objectId)));
        app.MapGet("/api/Workouts2/{id}", (string id) => Found(workouts.FirstOrDefault(w => w.objectId == id)));
        app.MapGet("/api/Workouts2/{uid}/{size:int}/{page:int}", (string uid, int size, int page) =>
            Json(workouts.Where(w => w.User == uid).Skip((page - 1) * size).Take(size).ToList()));
        app.MapGet("/api/Users2/UserStatistics/{uid}", (string uid) =>
        {
            var ws = workouts.Where(w => w.User == uid).ToList();
            return Json(new apiUserStatistics { TotalNumOfWorkouts = ws.Count, TotalNumOfMiles = ws.Sum(w => Num(w.TrueWorkoutTotalDistance)), TotalNumOfWorkoutMinutes = ws.Sum(w => Num(w.TotalWorkoutMinutes)) });
        });

        app.MapGet("/api/LevelAndPoints/{uid}", (string uid) => Found(users.Where(u => u.objectId == uid).Select(Points).FirstOrDefault()));
        app.MapGet("/api/LevelAndPoints/{size:int}/{page:int}", (int size, int page) => Ranks(users, size, page));
        app.MapGet("/api/ShelterUsersLevelsAndPoints/{uid}/{size:int}/{page:int}", (string uid, int size, int page) =>
        {
            var sid = users.FirstOrDefault(u => u.objectId == uid)?.ShelterObjectId;
            return Ranks(users.Where(u => sid != null && u.ShelterObjectId == sid), size, page);
        });
        app.MapGet("/api/ActiveWalkers", () => Raw(users.Count(u => ActiveStates.Contains(u.WorkoutState)).ToString()));
        app.MapGet("/api/ActiveWalkers/{sid}", (string sid) => Raw(users.Count(u => u.ShelterObjectId == sid && ActiveStates.Contains(u.WorkoutState)).ToString()));

        app.MapGet("/api/ClosestShelter/{latLng}", (string latLng) =>
        {
            var p = latLng.Split('|');
            double lat = Num(p[0]), lng = Num(p[^1]);
            return Found(shelters.OrderBy(s => Distance(lat, lng, s.Lat, s.Long)).FirstOrDefault());
        });
        app.MapGet("/api/States", () => Json(shelters.Select(s => s.State).Distinct().ToList()));
        app.MapGet("/api/SheltersInState/{state}", (string state) => Json(shelters.Where(s => Is(s.State, state)).ToList()));
        app.MapPost("/api/Shelters", async (HttpRequest r) =>
        {
            var s = await Body<apiShelters>(r);
            s.objectId = NewId();
            shelters.Add(s);
            return Json(s.objectId);
        });
        app.MapGet("/api/Breeds", () => Json(seed.Breeds));
        app.MapGet("/api/SponsorsByUseType/{type}", (string type) =>
            Json(seed.Sponsors.Where(s => Is(s.UseType, type) && s.StartDate <= DateTime.Now && DateTime.Now <= s.EndDate).ToList()));
        app.MapGet("/api/SponsorById/{id}", (string id) => Found(seed.Sponsors.FirstOrDefault(s => s.UniqueId == id)));

        app.MapGet("/api/Devices/{email}", (string email) => Json(devices.Where(d => Is(d.Email, email)).ToList()));
        app.MapPost("/api/Devices", async (HttpRequest r) =>
        {
            var d = await Body<apiDeviceInfo>(r);
            var i = devices.FindIndex(x => x.objectId == d.objectId);
            if (i >= 0) devices[i] = d;
            else { d.objectId = NewId(); devices.Add(d); }
            return Json(d.objectId);
        });
        app.MapPut("/api/Devices", async (HttpRequest r) => Json(Replace(devices, await Body<apiDeviceInfo>(r), d => d.objectId)));
        app.MapGet("/api/GetIp", (HttpContext c) => Json(c.Connection.RemoteIpAddress?.ToString() ?? ""));

        app.MapGet("/api/DonationCards/{size:int}", (int size) => Json(users
            .Where(u => workouts.Any(w => w.User == u.objectId && w.CreatedAt >= DateTime.Now.AddDays(-7))).Take(size)
            .Select(u => new apiDonationCards
            {
                UserObjectId = u.objectId, FirstName = u.FirstName, ShelterName = u.ShelterName ?? "", ShelterState = u.ShelterState ?? "",
                ShelterCity = shelters.FirstOrDefault(s => s.objectId == u.ShelterObjectId)?.City ?? ""
            }).ToList()));
        app.MapGet("/api/WfadConfig/GetDonationCardText", () => Json(seed.DonationCardText));
        return app;
    }
}

// Stand-in for the game's online records server, which is not here: the two pages that
// src/RecordsLoader.cs posts to, with the rows kept in memory. It is not the real server's code.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class RecordsServer {
    // RecordsServer <address> <levels>, such as: RecordsServer http://127.0.0.1:5077 3
    public static void Main(string[] args) => Create(args[0], int.Parse(args[1])).Run();

    public static WebApplication Create(string address, int levels) {
        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        app.Urls.Add(address);
        // Row i holds the best time posted for level i + 1 as "platform nick time", or nothing.
        string[] best = new string[levels];
        app.MapPost("/dinohop/getData_DinoHop.php", () => {
            lock (best) return string.Join("%", best);
        });
        app.MapPost("/dinohop/addData_DinoHop.php", async (HttpRequest request) => {
            IFormCollection form = await request.ReadFormAsync();
            int level = int.Parse(form["myform_level"]);
            string time = form["myform_rec"];
            lock (best) {
                if (best[level - 1] == null || Seconds(time) < Seconds(best[level - 1].Split(' ').Last())) {
                    best[level - 1] = $"{form["myform_platform"]} {form["myform_nick"]} {time}";
                    Console.WriteLine($"records server: level {level} best is now {best[level - 1]}");
                }
            }
        });
        return app;
    }

    static float Seconds(string time) => float.Parse(time, CultureInfo.InvariantCulture);
}

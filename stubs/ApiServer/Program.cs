// Stand-in for the app's servers: file storage behind presigned URLs, the visit upload calls and
// a small translator. Started as: dotnet run --project stubs/ApiServer --urls http://127.0.0.1:PORT
// What it receives is kept under --storage, or a folder storage beside it.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

// Keeps its state in two places: files and uploaded zips sit under the storage folder, while
// issued translator tokens live only in memory and are lost when the process stops. The presigned
// URLs it hands out point back at its own files routes.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
string storage = Path.GetFullPath(app.Configuration["storage"] ?? Path.Combine(app.Environment.ContentRootPath, "storage"));
string filesRoot = Path.Combine(storage, "files");
var issuedTokens = new ConcurrentDictionary<string, bool>();

// The translator's word table: the words of one row mean the same in en, es and fr.
string[] languages = { "en", "es", "fr" };
string[][] words =
{
    new[] { "hello", "hola", "bonjour" },
    new[] { "the", "el", "le" },
    new[] { "doctor", "médico", "médecin" },
    new[] { "is", "está", "est" },
    new[] { "happy", "feliz", "heureux" },
    new[] { "now", "ahora", "maintenant" },
    new[] { "thanks", "gracias", "merci" },
    new[] { "water", "agua", "eau" },
    new[] { "house", "casa", "maison" },
    new[] { "friend", "amigo", "ami" },
    new[] { "good", "bueno", "bon" },
    new[] { "night", "noche", "nuit" },
};

app.Use(async (context, next) =>
{
    await next();
    Console.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
});

IResult Error(int status, string code) => Results.Json(new { ErrorCode = code }, statusCode: status);

// Files, as behind a presigned URL.
string FilePath(string path) => Path.Combine(filesRoot, path);

// Unlike real presigned storage URLs, these carry no signature or expiry, so any client may write,
// read or delete any path under them.
app.MapPut("/files/{**path}", async (HttpRequest request, string path) =>
{
    Directory.CreateDirectory(Path.GetDirectoryName(FilePath(path)));
    using var file = File.Create(FilePath(path));
    if (request.ContentType?.StartsWith("multipart/form-data") == true)
        await (await request.ReadFormAsync()).Files[0].CopyToAsync(file);
    else
        await request.Body.CopyToAsync(file);
    return Results.Ok();
});
app.MapGet("/files/{**path}", (string path) =>
    File.Exists(FilePath(path)) ? Results.Bytes(File.ReadAllBytes(FilePath(path)), "application/octet-stream") : Error(404, "E0203"));
app.MapDelete("/files/{**path}", (string path) =>
{
    if (!File.Exists(FilePath(path)))
        return Error(404, "E0203");
    File.Delete(FilePath(path));
    return Results.Ok();
});

// The visit calls: private/v1/{presignedurls|fileuploads}/provider/{p}/office/{o}/visit/{v}/...
// An empty provider or office id leaves an empty segment in the path.
app.MapPost("/private/v1/{**rest}", async (HttpRequest request, string rest) =>
{
    string[] parts = request.Path.Value.Substring("/private/v1/".Length).Split('/');
    if (parts.Length < 7 || parts[1] != "provider" || parts[3] != "office" || parts[5] != "visit")
        return Results.NotFound();
    if (!request.Headers.Authorization.ToString().StartsWith("Bearer "))
        return Error(401, "E0000");
    if (parts[2] == "" || parts[4] == "")
        return Error(400, "E0013");
    string visitId = parts[6];
    string baseUrl = $"{request.Scheme}://{request.Host}/files/{Uri.EscapeDataString(visitId)}/";

    if (parts[0] == "presignedurls" && parts.Skip(7).SequenceEqual(new[] { "action", "signedurls" }))
    {
        string[] names = await request.ReadFromJsonAsync<string[]>();
        return Results.Json(names.Select(name => baseUrl + Uri.EscapeDataString(name)));
    }
    if (parts[0] == "fileuploads" && parts.Length == 7)
    {
        var zip = (await request.ReadFormAsync()).Files["zipfile"];
        if (zip == null)
            return Results.BadRequest();
        string zipPath = Path.Combine(storage, "uploads", visitId, Guid.NewGuid() + ".zip");
        Directory.CreateDirectory(Path.GetDirectoryName(zipPath));
        using (var file = File.Create(zipPath))
            await zip.CopyToAsync(file);
        using var archive = ZipFile.OpenRead(zipPath);
        return Results.Json(new { Entries = archive.Entries.Count(e => e.Name != "") });
    }
    return Results.NotFound();
});

// The translator: a token service, then Detect and Translate over the word table above.
app.MapPost("/sts/v1.0/issueToken", (HttpRequest request) =>
{
    // Any nonempty key gets a token here, unlike the real token service, which rejects a key it
    // does not know.
    if (string.IsNullOrEmpty(request.Headers["Ocp-Apim-Subscription-Key"]))
        return Results.Unauthorized();
    string token = Guid.NewGuid().ToString("N");
    issuedTokens[token] = true;
    return Results.Text(token);
});

bool Authorized(HttpRequest request)
{
    string header = request.Headers.Authorization.ToString();
    return header.StartsWith("Bearer ") && issuedTokens.ContainsKey(header.Substring("Bearer ".Length));
}

IResult XmlString(string value) =>
    Results.Text($"<string xmlns=\"http://schemas.microsoft.com/2003/10/Serialization/\">{SecurityElement.Escape(value)}</string>", "application/xml; charset=utf-8");

app.MapGet("/v2/Http.svc/Detect", (HttpRequest request, string text) =>
{
    if (!Authorized(request))
        return Results.Unauthorized();
    var known = Regex.Matches(text ?? "", @"\p{L}+").Select(m => m.Value.ToLowerInvariant()).ToList();
    // Only words from the table count; with none, or on a tie, the stable sort keeps the earliest
    // language, so unknown text gives en.
    int best = Enumerable.Range(0, languages.Length).OrderByDescending(l => known.Count(w => words.Any(row => row[l] == w))).First();
    return XmlString(languages[best]);
});

app.MapGet("/v2/Http.svc/Translate", (HttpRequest request, string text, string from, string to) =>
{
    if (!Authorized(request))
        return Results.Unauthorized();
    int source = Array.IndexOf(languages, from), target = Array.IndexOf(languages, to);
    if (source < 0 || target < 0)
        return Results.BadRequest();
    return XmlString(Regex.Replace(text ?? "", @"\p{L}+", m =>
        words.FirstOrDefault(row => row[source] == m.Value.ToLowerInvariant())?[target] ?? m.Value));
});

app.Run();

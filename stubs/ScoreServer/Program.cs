// Stand-in for the game's score server: userInsert.php stores a user, userSelect.php lists them all.
// It answers over HTTPS with a certificate for games.example made at start; the certificate (no key)
// is written to SCORE_SERVER_CERT (score-server.crt) for the game to trust.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

using RSA key = RSA.Create(2048);
var request = new CertificateRequest("CN=games.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
var names = new SubjectAlternativeNameBuilder();
names.AddDnsName("games.example");
request.CertificateExtensions.Add(names.Build());
X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
File.WriteAllText(Environment.GetEnvironmentVariable("SCORE_SERVER_CERT") ?? "score-server.crt", certificate.ExportCertificatePem());

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = certificate));
var app = builder.Build();

// Users in insertion order; each entry is { id, name, picture }.
var users = new List<string[]>();

app.Run(async context =>
{
    string path = context.Request.Path.Value ?? "";
    bool insert = path.EndsWith("/userInsert.php");
    bool select = path.EndsWith("/userSelect.php");
    if (!insert && !select)
    {
        context.Response.StatusCode = 404;
        return;
    }
    if (context.Request.Method != "POST")
    {
        context.Response.StatusCode = 405;
        return;
    }

    IFormCollection form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
    string id = form["addId"].ToString();
    string name = form["addName"].ToString();
    string picture = form["addFb"].ToString();

    var reply = new StringBuilder();
    lock (users)
    {
        if (insert)
        {
            string[] user = users.Find(u => u[0] == id);
            if (user == null)
                users.Add(new[] { id, name, picture });
            else
            {
                user[1] = name;
                user[2] = picture;
            }
            Console.WriteLine("userInsert " + id + " " + name);
        }
        else
        {
            foreach (string[] u in users)
                reply.Append(u[1]).Append(';').Append(u[2]).Append(';');
            Console.WriteLine("userSelect " + id + " (" + users.Count + " users)");
        }
    }

    context.Response.ContentType = "text/plain";
    await context.Response.WriteAsync(reply.ToString());
});

app.Run();

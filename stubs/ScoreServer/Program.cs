// Stand-in for the game's score server: userInsert.php stores a user, userSelect.php lists them all.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.Create(args);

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

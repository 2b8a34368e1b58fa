// Stand-in for the Facebook SDK: the result types handed to callbacks.
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IShareResult : IResult { }

    /// <summary>One answer: its raw JSON text, that text parsed, and a picture for picture queries.</summary>
    internal sealed class Result : ILoginResult, IGraphResult, IShareResult
    {
        public Result(string rawResult, Texture2D texture = null)
        {
            RawResult = rawResult;
            ResultDictionary = Json.Deserialize(rawResult) as IDictionary<string, object>
                ?? new Dictionary<string, object>();
            Texture = texture;
        }

        public string RawResult { get; }
        public IDictionary<string, object> ResultDictionary { get; }
        public Texture2D Texture { get; }
    }
}

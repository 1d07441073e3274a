// Stand-in for the GameSparks backend (the game's server), in memory per process; Reset() is for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks;

public static class Backend
{
    internal class Player
    {
        internal string Id, UserName, Password, Name, FbId;
        internal GSData ExternalIds => FbId == null ? new GSData() : new GSData().Set("FB", FbId);
    }

    internal class Entry
    {
        internal string Board, Field;
        internal Player Player;
        internal long Value;
    }

    internal class Challenge
    {
        internal string Id, ShortCode, Access;
        internal Player From;
        internal List<string> To;
        internal DateTime? End;
        internal GSData ScriptData = new();
    }

    internal class Refusal : Exception
    {
        internal readonly GSData Errors;
        internal Refusal(string name, string value) => Errors = new GSData().Set(name, value);
    }

    internal static readonly List<Player> Players = new();
    internal static readonly List<Entry> Entries = new();
    internal static readonly List<Challenge> Challenges = new();
    /// <summary>
    /// There is one signed-in player for the whole process, whereas the real service keeps a
    /// session per connection.
    /// </summary>
    internal static Player Current, Device;

    public static void Reset()
    {
        Players.Clear();
        Entries.Clear();
        Challenges.Clear();
        Current = Device = null;
        GS.Available = true;
    }

    internal static Player Me => Current ?? throw new Refusal("authentication", "NOTAUTHORIZED");

    internal static string NewId() => Guid.NewGuid().ToString("N");

    internal static Player NewPlayer(string name)
    {
        var p = new Player { Id = NewId(), Name = name ?? "" };
        Players.Add(p);
        return p;
    }

    internal static void SignIn(AuthenticationResponse r, Player p)
    {
        Current = p;
        r.DisplayName = p.Name;
        r.UserId = p.Id;
    }

    // The player linked to the token's user; else the signed-in one gets linked if allowed; else a new one.
    internal static Player FacebookUser(string token, bool doNotLink)
    {
        var t = global::Facebook.Unity.AccessToken.CurrentAccessToken;
        if (t == null || token == null || t.TokenString != token)
            throw new Refusal("accessToken", "NOTAUTHORISED");
        var p = Players.FirstOrDefault(x => x.FbId == t.UserId);
        if (p == null)
        {
            p = !doNotLink && Current?.FbId == null ? Current ?? NewPlayer(null) : NewPlayer(null);
            p.FbId = t.UserId;
        }
        return p;
    }

    internal static void Post(string board, string field, object value)
    {
        var e = Entries.FirstOrDefault(x => x.Board == board && x.Player == Me);
        if (e == null)
            Entries.Add(e = new Entry { Board = board, Field = field, Player = Me });
        e.Value = (long)value;
    }

    // Best first; ties in order of first posting.
    internal static List<Entry> Ranked(string board) => Entries.Where(e => e.Board == board).OrderByDescending(e => e.Value).ToList();

    internal static List<ListChallengeResponse._Challenge> Find(Func<Challenge, bool> match, object count) =>
        Challenges.Where(match).Take((int)(long)count).Select(c => new ListChallengeResponse._Challenge
        {
            ChallengeId = c.Id,
            Challenger = new() { Name = c.From.Name, Id = c.From.Id, ExternalIds = c.From.ExternalIds },
            EndDate = c.End,
            ScriptData = c.ScriptData,
        }).ToList();
}

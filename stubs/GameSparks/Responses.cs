// Stand-in for the GameSparks SDK's responses (only what the game reads).
using System;
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Responses;

/// <summary>
/// Values here are plain fields set by the host, while the SDK's typed responses read each value
/// from the server's JSON data.
/// </summary>
public class GSTypedResponse
{
    public bool HasErrors => Errors != null;
    public GSData Errors;
}

public class AuthenticationResponse : GSTypedResponse
{
    public string DisplayName;
    public string UserId;
}

public class RegistrationResponse : AuthenticationResponse
{
}

public class AccountDetailsResponse : AuthenticationResponse
{
}

public class LogEventResponse : GSTypedResponse
{
}

public class AroundMeLeaderboardResponse : GSTypedResponse
{
    public IEnumerable<_LeaderboardData> Data;

    public class _LeaderboardData
    {
        public long? Rank;
        public string UserName;
        public IDictionary<string, object> JSONData;
        public GSData ExternalIds;
    }
}

public class GetLeaderboardEntriesResponse : GSTypedResponse
{
    public GSData BaseData;
}

public class ListGameFriendsResponse : GSTypedResponse
{
    public IEnumerable<_Player> Friends;

    public class _Player
    {
        public string DisplayName;
        public string Id;
        public bool? Online;
        public GSData ExternalIds;
    }
}

public class CreateChallengeResponse : GSTypedResponse
{
    public string ChallengeInstanceId;
}

public class ListChallengeResponse : GSTypedResponse
{
    public IEnumerable<_Challenge> ChallengeInstances;

    public class _Challenge
    {
        public string ChallengeId;
        public _PlayerDetail Challenger;
        public DateTime? EndDate;
        public GSData ScriptData;

        public class _PlayerDetail
        {
            public string Name;
            public string Id;
            public GSData ExternalIds;
        }
    }
}

public class FindChallengeResponse : GSTypedResponse
{
    public IEnumerable<ListChallengeResponse._Challenge> ChallengeInstances;
}

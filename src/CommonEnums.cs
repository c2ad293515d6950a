/// <summary>
/// Four unrelated small enums whose values start at zero and run consecutively without gaps.
/// </summary>
public enum HotKeyState
{
    normal = 0,
    window = 1,
}

public enum ShareType
{
    lqhb = 0,
    jfdh = 1,
    djjl = 2,
}

public enum ShowType
{
    typeNone = 0,
    type50 = 1,
    type108 = 2,
}

public enum YYLobbyType
{
    newPlayer = 0,
    login = 1,
    paobei = 2,
    yyLevel = 3,
}

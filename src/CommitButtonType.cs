/// <summary>
/// Assigns each button a fixed integer code, 20 through 50 with no gaps and no duplicates, so an
/// int converted to this enum names exactly one button; values outside that range match no member.
/// </summary>
public enum CommitButtonType
{
    VipBtn = 20,
    FriendAndChat = 21,
    NobleBtn = 22,
    NoviceSevenBtn = 23,
    ActivitiesBtn = 24,
    FestivalActivityBtn = 25,
    MailBtn = 26,
    BagBtn = 27,
    RankBtn = 28,
    ExchangeBtn = 29,
    TaskBtn = 30,
    TreasureBtn = 31,
    FastStartBtn = 32,
    ForgeBtn = 33,
    PlayerBtn = 34,
    MallBtn = 35,
    PerDayMallBtn = 36,
    FistRecharge = 37,
    KeFuBtn = 38,
    TomorrowGiftBtn = 39,
    ClassicModeBtn = 40,
    ArenaBtn = 41,
    BossSessionBtn = 42,
    LittleGameBtn = 43,
    EightPeopleBtn = 44,
    GrandPrixBtn = 45,
    SwitchAccountBtn = 46,
    NickRegisterBtn = 47,
    BindPhoneBtn = 48,
    EnterGameBtn = 49,
    AutoFireBtn = 50,
}

/// <summary>
/// Animation name strings grouped under four classes: People, Prisoner, Soldier and Chief. Each
/// value is its class name followed by its member name, so PeopleWalk, PrisonerWalk and SoldierWalk
/// stay distinct even though the same action appears under several classes. These are plain
/// strings, so any change must match wherever the name is looked up.
/// </summary>
public static class People
{
    public const string Stand = "PeopleStand";
    public const string Walk = "PeopleWalk";
    public const string Sitting = "PeopleSitting";
    public const string Kneel = "PeopleKneel";
    public const string Fail = "PeopleFail";
    public const string Happy = "PeopleHappy";
    public const string Salute = "PeopleSalute";
    public const string ManEvent = "PeopleManEvent";
}

public static class Prisoner
{
    public const string Walk = "PrisonerWalk";
    public const string Stand = "PrisonerStand";
    public const string Kneel = "PrisonerKneel";
    public const string WalkWithBowl = "PrisonerWalkWithBowl";
    public const string StandWithBowl = "PrisonerStandWithBowl";
    public const string Eat = "PrisonerEat";
    public const string Sleep0 = "PrisonerSleep0";
    public const string Sleep1 = "PrisonerSleep1";
    public const string Sleep2 = "PrisonerSleep2";
    public const string Sleep3 = "PrisonerSleep3";
}

public static class Soldier
{
    public const string Walk = "SoldierWalk";
    public const string Stand = "SoldierStand";
    public const string GuardStand = "SoldierGuardStand";
    public const string StandKnock = "SoldierStandKnock";
    public const string Punishment3 = "SoldierPunishment3";
}

public static class Chief
{
    public const string Cook = "ChiefCook";
}

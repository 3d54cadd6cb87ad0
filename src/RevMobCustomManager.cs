/// <summary>
/// An empty persistent singleton, with no members and no ad provider interface.
/// </summary>
public class RevMobCustomManager : CustomUnitySingletonPersistent<RevMobCustomManager>
{
}

/// <summary>
/// Three independent flags with no behaviour; all start false.
/// </summary>
public class ChargingConfig
{
    public bool isSMS, isSMS9029, isIAP;
}

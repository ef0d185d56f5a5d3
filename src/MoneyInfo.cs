/*
 * Holds an id, info text, and SMS body and recipient strings.
 */
using Assets.src.e;
public class MoneyInfo
{
    public string id;
    public string info;
    public string smsContent;
    public string smsTo;
}

/// <summary>
/// Bundles a query string, an operator string and an integer value; both strings start null.
/// </summary>
public class ConditionItem
{
    public ConditionItem()
    {
        this.query = null;
        this.op = null;
    }

    public string query { get; set; }
    public string op { get; set; }
    public int value { get; set; }
}

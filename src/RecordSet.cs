/*
 * Holds one named, categorised and ranked entry with its tag list, and can render those tags as a
 * single display string. Every field is set once through the constructor, and only the description
 * can be changed afterwards. The tag list is kept as the reference passed in, so later changes to
 * that list show up in GetTags and JoinTags.
 */
using System.Collections.Generic;

public sealed class RecordSet
{
    private int id;
    private string name;
    private string category;
    private int rank;
    private string description;
    private List<string> tags;

    public RecordSet(
        int id,
        string name,
        string category,
        int rank,
        string description,
        List<string> tags)
    {
        SetId(id);
        SetName(name);
        SetCategory(category);
        SetRank(rank);
        SetDescription(description);
        SetTags(tags);
    }

    public int GetId() { return id; }
    private void SetId(int value) { id = value; }

    public string GetName() { return name; }
    private void SetName(string value) { name = value; }

    public string GetCategory() { return category; }
    private void SetCategory(string value) { category = value; }

    public int GetRank() { return rank; }
    private void SetRank(int value) { rank = value; }

    public string GetDescription() { return description; }
    public void SetDescription(string value) { description = value; }

    public List<string> GetTags() { return tags; }
    private void SetTags(List<string> value) { tags = value; }

    /// <summary>
    /// Wraps each tag in double quotes and puts " | " before every tag after the first, so
    /// ["a","b"] gives "a" | "b". An empty list returns "-", but a single empty tag returns two
    /// quote marks.
    /// </summary>
    public string JoinTags()
    {
        string target = string.Empty;

        foreach (string str in GetTags())
        {
            if (target != string.Empty)
                target += " | ";

            target += "\"" + str + "\"";
        }

        if (target.Length == 0)
            return "-";

        return target;
    }
}

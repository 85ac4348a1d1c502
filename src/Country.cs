/*
 * Serializable data for countries and their groups, each sortable through IComparable.
 */
using UnityEngine;

[System.Serializable]
public class Country : System.IComparable<Country> {
    public string Name;
    public string UefaCode;
    public Sprite Flag;

    public CountryGroupName GroupName;
    public int Score;

    public int CompareTo(Country value) {
        // Arguments are swapped so higher Score comes first (5 before 3); equal scores fall back
        // to ascending Name.
        int compare = value.Score.CompareTo(this.Score);
        if (compare == 0)
            compare = this.Name.CompareTo(value.Name);
        return compare;
    }

}

[System.Serializable]
public class CountryGroup : System.IComparable<CountryGroup> {
    public CountryGroupName GroupName;
    public GameObject GroupContainer;
    public System.Collections.Generic.List<Country> Countries = new System.Collections.Generic.List<Country>();
    public bool Selected;

    public int CompareTo(CountryGroup value)
    {
        // Selected groups sort first because the comparison is reversed, then groups follow
        // GroupName enum order.
        int compare = value.Selected.CompareTo(this.Selected);
        if (compare == 0)
            compare = this.GroupName.CompareTo(value.GroupName);
        return compare;
    }


}

/*
 * Keeps the country list, splits it into Groups by GroupName, and refreshes scores from an XML
 * feed at Model.phpUrlDisplay. One instance survives scene loads, and any later copy destroys
 * itself. RefreshScores raises CountryStatsUpdateStartedEvent, then GetScore downloads scores,
 * applies them by UefaCode, sorts by descending score and raises CountryStatsUpdatedEvent and
 * onRefresh. Listeners receive the live Groups array, not a copy.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Carries the Groups array to score event listeners.
/// </summary>
public class CountryStatsEventArgs : System.EventArgs {

	public CountryGroup[] Groups;

    public CountryStatsEventArgs(CountryGroup[] g) {
        Groups = g;
    }
}

public class CountryStats : MonoBehaviour {

    public static CountryStats instance;

    public System.Collections.Generic.List<Country> Countries = new System.Collections.Generic.List<Country>();

    public CountryGroup[] Groups;

    private string url = Model.phpUrlDisplay;

    /////////////////////////////////////////////////////////
    public delegate void CountryStatsEventHandler(object o, CountryStatsEventArgs e);

	public delegate void RefreshEvent();

    public event CountryStatsEventHandler CountryStatsUpdatedEvent;
    public event CountryStatsEventHandler CountryStatsUpdateStartedEvent;

    /// <summary>
    /// Starts with an empty delegate so onRefresh() can be invoked with no subscribers.
    /// </summary>
    public event RefreshEvent onRefresh = delegate { };

    static RefreshEvent al;

    void Awake() {

        // The first instance wins and persists; Groups needs at least four entries here because
        // groups A–D go to indices 0–3.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);

            foreach (Country c in Countries) {
                if(c.GroupName == CountryGroupName.A) {
                    Groups[0].Countries.Add(c);
                }

                if(c.GroupName == CountryGroupName.B) {
                    Groups[1].Countries.Add(c);
                }
                if (c.GroupName == CountryGroupName.C) {
                    Groups[2].Countries.Add(c);
                }
                if (c.GroupName == CountryGroupName.D) {
                    Groups[3].Countries.Add(c);
                }
            }
            return;
        } else {
            // A later copy removes itself, so the static instance stays the first one.
            Destroy(gameObject);
        }
    }

    public void Ping() {
        
    }

	// Use this for initialization
	void Start () {

	    // Rebuilds each group's list from Countries by matching GroupName, clearing first so
	    // countries added in Awake are not listed twice.
	    foreach (CountryGroup g in Groups) {
	        g.Countries.Clear();
	        foreach (Country c in Countries) {
                if(c.GroupName==g.GroupName) {
                    g.Countries.Add(c);
                }
	        }

	    }


        // Announces the initial groups before any download has happened.
        OnCountryStatsUpdatedEvent(new CountryStatsEventArgs(Groups));

	}

    public void RefreshScores() {
        OnCountryStatsUpdateStartedEvent(new CountryStatsEventArgs(Groups));
        StartCoroutine(GetScore());
    }

    protected void OnCountryStatsUpdateStartedEvent(CountryStatsEventArgs e) {
        // if there are any listeners registered, call the delegate
        CountryStatsEventHandler handler = CountryStatsUpdateStartedEvent;
        // The handler was copied to a local first, so an unsubscribe between this check and the
        // call can't leave it null.
        if (handler != null) {
            handler(this, e);
        }
    }

    protected void OnCountryStatsUpdatedEvent(CountryStatsEventArgs e) {
        // if there are any listeners registered, call the delegate
        CountryStatsEventHandler handler = CountryStatsUpdatedEvent;
        // Uses the same local-copy pattern as the started event.
        if (handler != null) {
            handler(this, e);

        }
    }

    IEnumerator GetScore() {

        // The request starts here; the yield below waits until it finishes.
        WWW hs_get = new WWW(url);

        print(url);

        yield return hs_get;
        // A failed download still ends with an updated event, carrying the unchanged scores.
        if (!string.IsNullOrEmpty(hs_get.error)) {
            OnCountryStatsUpdatedEvent(new CountryStatsEventArgs(Groups));
            yield break;
        }

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, DTDs and external entities in the response are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(hs_get.text);

        // Expects elements like <rate name="CODE">12</rate>; each one is checked against every
        // country's UefaCode.
        XmlNodeList usersList = xmlDoc.GetElementsByTagName("rate");
        //getting country name
        foreach (XmlNode userInfo in usersList) {

            foreach (Country c in Countries) {
                if (c.UefaCode == userInfo.Attributes["name"].InnerText) {

                    if (!string.IsNullOrEmpty(userInfo.InnerText)) {
                        // Empty text scores 0; non-numeric text makes int.Parse throw, which ends
                        // the coroutine before any event is raised.
                        c.Score = int.Parse(userInfo.InnerText);
                    } else {
                        c.Score = 0;
                    }
                }
            }
        }

        //сортируем страны по очкам
        Countries.Sort(delegate(Country x, Country y) {
            // Sorts by descending score, so 10, 30, 20 become 30, 20, 10; ties have no guaranteed
            // order because List.Sort is not stable.
            return (y.Score.CompareTo(x.Score));
        });
        
        Groups[0].Countries.Sort(delegate(Country x, Country y) {
            return (y.Score.CompareTo(x.Score));
        });

        Groups[1].Countries.Sort(delegate(Country x, Country y) {
            return (y.Score.CompareTo(x.Score));
        });

        Groups[2].Countries.Sort(delegate(Country x, Country y) {
            return (y.Score.CompareTo(x.Score));
        });

        // Groups past index 2 are sorted here with the same descending rule, so every group ends
        // up ordered.
        for (int i = 3; i < Groups.Length; i++) {
            Groups[i].Countries.Sort(delegate(Country x, Country y) {
                return (y.Score.CompareTo(x.Score));
            });
        }


        // Raised after sorting so listeners see the final order; onRefresh follows for subscribers
        // that take no arguments.
        OnCountryStatsUpdatedEvent(new CountryStatsEventArgs(Groups));
        onRefresh();

        yield return null;
    }

}

/*
 * Page indicator in which each child of active is a dot image and only the dot at cursor is
 * opaque. Pages are 1-based and cursors 0-based; GetCursor and GetPage convert between them with
 * clamping. ExecuteInEditMode makes Start, and so Init, run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GraphicPager : MonoBehaviour {

    public GameObject normal;
    public GameObject active;
    

    private int nPages;
    private int cursor;
    private bool IsInitialized;

    private Color visible = Color.white;
    private Color hidden = new Color(1, 1, 1, 0);

    public GameObject ScrollSnap;

    void Start() {
        cursor = 0;
        Init();
    }

    public void Init() {
        // The page count comes from the children of active; every dot is hidden, then the cursor's
        // dot is shown.
        nPages = active.transform.childCount;
        for (int i = 0; i < nPages; i++) {
            HideActiveChild(i);
        }
        ShowActiveChild(cursor);

        IsInitialized = true;
    }

    #region "Page Helpers"
    private int GetCursor(int page) {
        // Page 1 maps to cursor 0; with 3 pages, page 7 clamps to cursor 2 and page 0 to cursor 0.
        return Mathf.Clamp(page - 1, 0, nPages - 1);
    }

    private int GetPage(int cursor) {
        return Mathf.Clamp(cursor + 1, 1, nPages);
    }

    private void HideActiveChild(int i) {
        active.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = hidden;
    }

    private void ShowActiveChild(int i) {
        active.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().color = visible;
    }
    #endregion

    #region "Page Setter"

    // Display page given and hides old page.
    public void SwitchToPage(int target) {
        // Lets SwitchToPage be called before Start has run.
        if (!IsInitialized) {
            Init();
        }

        HideActiveChild(cursor);
        cursor = GetCursor(target);
        ShowActiveChild(cursor);
    }
   
    #endregion

    
	
	public void NextPage () {
        HideActiveChild(GetCursor(GetPage(cursor)));
        // Clamping stops at the last page: with 3 pages and cursor 2, GetPage(3)=3 and
        // GetCursor(3)=2, so nothing moves.
        cursor = GetCursor(GetPage(cursor+1));
        ShowActiveChild(cursor);
	}

    public void PrevPage() {
        HideActiveChild(GetCursor(GetPage(cursor)));
        // From cursor 0, GetPage(-1) clamps to 1, so the pager stays on the first page.
        cursor = GetCursor(GetPage(cursor - 1));
        ShowActiveChild(cursor);
    }
}

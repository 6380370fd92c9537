/*
 * Opens a panel to pick one of four boost objects and shows only the chosen one. OnOffPanel hides
 * all boosts, shows or hides the panel based on active, then flips active. ChangeBoost shows one
 * boost, closes the panel and sets active back to true, so the next toggle opens the panel again.
 */
using UnityEngine;

public class ControlPanelBoost : MonoBehaviour {

    public bool active;
    public GameObject panel;

    [Header("Boost - JetPack")]
    public GameObject boost_JetPack;

    [Header("Boost - Gravity")]
    public GameObject boost_Gravity;

    [Header("Boost - Box")]
    public GameObject boost_Box;

    [Header("Boost - Jumper")]
    public GameObject boost_Jumper;

	// Use this for initialization
	void Start () {
        active = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnOffPanel()
    {
        // Active is read before it is flipped, so true means opening: the panel appears and the
        // canvas group dims to 0.4 alpha.
        ClearPanelBoost();
        panel.SetActive(active);

        if (active)
            GetComponent<CanvasGroup>().alpha = .4f;
        else
            GetComponent<CanvasGroup>().alpha = 1;

        active = !active;
    }

    public void ChangeBoost(int id_boost)
    {
        // Funs change Boost
        switch (id_boost)
        {
            case 1: boost_JetPack.SetActive(true); break;
            case 2: boost_Gravity.SetActive(true); break;
            case 3: boost_Box.SetActive(true); break;
            case 4: boost_Jumper.SetActive(true); break;
            // Any id outside 1–4 falls back to the jetpack boost.
            default : boost_JetPack.SetActive(true); break;
        }
        GetComponent<CanvasGroup>().alpha = 1;
        panel.SetActive(false);
        active = true;
    }

    void ClearPanelBoost()
    {
        boost_JetPack.SetActive(false);
        boost_Gravity.SetActive(false);
        boost_Box.SetActive(false);
        boost_Jumper.SetActive(false);
    }

}

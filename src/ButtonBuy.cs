/*
 * Shows a price on a buy button and, when clicked, forwards the click to the shelf object that
 * Init stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBuy : MonoBehaviour {

    [SerializeField] Text costLabel;
    GameObject myShelf;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Init(GameObject shelf, string cost) {
        myShelf = shelf;
        if (costLabel != null) {
            costLabel.text = cost;
        }        
    }

    public void ClickButton()
    {
        // Init must have run first, since myShelf is only set there.
        myShelf.SendMessage("BuyButtonClick");
    }
}

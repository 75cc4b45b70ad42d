/*
 * Credits bought coin packs: Fulfill looks up the product id and adds the matching amount to the
 * "cash" value in PlayerPrefs, which the shop and level scripts read as the player's money.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class MyPurchase : MonoBehaviour
{
    int temp;
    public void Fulfill(Product product)
    {
        
        print("" + product.definition.id);
        if (product !=null)
        {
            // Ids other than the four listed fall through and change nothing.
            switch (product.definition.id)
            {
                case "10000 Coins":
                    Debug.Log("You Got Money!");
                    // GetInt returns 0 when "cash" is unset; for example, 500 stored plus this
                    // pack gives 10500.
                    temp = PlayerPrefs.GetInt("cash");
                    temp += 10000;
                    PlayerPrefs.SetInt("cash", temp);
                    break;
                case "30000 Coins":
                    Debug.Log("You Got Money!");
                    temp = PlayerPrefs.GetInt("cash");
                    temp += 30000;
                    PlayerPrefs.SetInt("cash", temp);
                    break;
                case "70000 Coins":
                    Debug.Log("You Got Money!");
                    temp = PlayerPrefs.GetInt("cash");
                    temp += 70000;
                    PlayerPrefs.SetInt("cash", temp);
                    
                break;
                case "100000 Coins":
                    Debug.Log("You Got Money");
                    temp = PlayerPrefs.GetInt("cash");
                    temp += 100000;
                    PlayerPrefs.SetInt("cash", temp);
                    break;
            }
        }
    }
}

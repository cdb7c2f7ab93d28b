/*
 * Runs a star-rating popup: each left click raycasts from the camera and passes the hit object's
 * name to TouchedOnStar. "Star1" to "Star5" light that many star meshes and show the Rate panel
 * for three or more stars, or the Contact panel otherwise. "rate" acts on the last star chosen
 * through RateFunc, and "Cross" hides the popup. OnEnable resets the panels each time the popup is
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Review : MonoBehaviour
{
    
    public GameObject[] Stars;
    public GameObject[] ObjectsToDisable;
    string email = "feedback@example.com";
    public string subject = "CarUnblock Rate";
    public string body = "body";
    public GameObject Rate;
    string LastStarName;
    public string BundleId;
    public GameObject Contact;
    public Sprite RateB;
    static Dictionary<string, int> bp;

    void OnEnable(){
        Contact.SetActive(false);
        Rate.SetActive(true);
    }
    void Update(){
        RaycastHit hit;
        if(Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){
            TouchedOnStar(hit.collider.gameObject.name);
        }
    }
    void TouchedOnStar(string name){
        // Repeating the last name does nothing; "rate" is not stored, so RateFunc still sees the
        // star picked before it, while any other hit name is stored and counts as below three
        // stars.
        if(name != LastStarName  && name != "Cross"){ 
            
            Debug.Log(": " + name);
            if(name != "rate"){ 
            LastStarName = name;
            }
            // All meshes are hidden first, then Stars[0] is always relit, so the switch only adds
            // the further stars; Stars needs at least five entries.
            foreach(GameObject Star in Stars){
            Star.GetComponent<MeshRenderer>().enabled=false;
                    
            }
            
            Stars[0].GetComponent<MeshRenderer>().enabled=true;
            if(LastStarName == "Star5" || LastStarName == "Star4" || LastStarName == "Star3"){
               Rate.SetActive(true);
               Contact.SetActive(false);
            }
            else{
              Contact.SetActive(true);
              Rate.SetActive(false);
            }
            
            Debug.Log("name: " + name);
            switch (name)
            {
                case "Star1":
                Stars[0].GetComponent<MeshRenderer>().enabled=true;
                break;

                case "Star2":
                Stars[1].GetComponent<MeshRenderer>().enabled=true;
                break;

                case "Star3":
                Stars[1].GetComponent<MeshRenderer>().enabled=true;
                Stars[2].GetComponent<MeshRenderer>().enabled=true;
                break;

                case "Star4":
                Stars[1].GetComponent<MeshRenderer>().enabled=true;
                Stars[2].GetComponent<MeshRenderer>().enabled=true;
                Stars[3].GetComponent<MeshRenderer>().enabled=true;
                break;

                case "Star5":
                Stars[1].GetComponent<MeshRenderer>().enabled=true;
                Stars[2].GetComponent<MeshRenderer>().enabled=true;
                Stars[3].GetComponent<MeshRenderer>().enabled=true;
                Stars[4].GetComponent<MeshRenderer>().enabled=true;
                break;

                case "rate":
                Stars[1].GetComponent<MeshRenderer>().enabled=true;
                Stars[2].GetComponent<MeshRenderer>().enabled=true;
                Stars[3].GetComponent<MeshRenderer>().enabled=true;
                RateFunc();
                break;

                case "Cross":
                                
                break;

            }
        }else if(name == "Cross"){
            Cross();
        }
    }

   

    void RateFunc(){
        // Three or more stars set the "Israte" preference and open the Android store page for
        // BundleId; anything lower opens a mail draft built from subject and body. Both paths then
        // hide the popup.
        if(LastStarName =="Star5" || LastStarName =="Star4" ||  LastStarName =="Star3" ){
                    PlayerPrefs.SetInt("Israte",1);
        Application.OpenURL("market://details?id=" + BundleId);
            }else{
                Debug.Log("Rate");
                 Application.OpenURL("mailto:" + email + "?subject=" 
                + subject + "&body=" + body);
            }
            
              
        gameObject.SetActive(false);
    }
    
    void Cross(){
        gameObject.SetActive(false);
    }
}

/*
 * On each left mouse press, raycasts the pointer position through the current EventSystem against
 * every UI raycaster and, when the top hit is on the WorldUI layer, logs the names of the last and
 * first hits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldUI : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        RaycastWorldUI();
    }

    void RaycastWorldUI()
    {
        if(Input.GetMouseButtonDown(0))
        {
            //RAYCAST INFO INIT:
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            pointerData.position = Input.mousePosition;
            List<RaycastResult> raycastResultList = new List<RaycastResult>();
            
            //PERFORM RAYCAST!
            EventSystem.current.RaycastAll(pointerData,raycastResultList);
            if(raycastResultList.Count > 0)
            {
                //FIRST CHECK IF THE OBJECT IS WORLD UI:
                if(raycastResultList[0].gameObject.layer == LayerMask.NameToLayer("WorldUI"))
                {
                    string text = "Root Element: {0} \n GrandChild Element: {1}";
                    // RaycastAll sorts hits frontmost first, so [0] is the topmost element and
                    // [Count - 1] the rearmost hit.
                    Debug.Log(string.Format(text, raycastResultList[raycastResultList.Count - 1].gameObject.name, raycastResultList[0].gameObject.name));
                }
            }
        }
    }
}

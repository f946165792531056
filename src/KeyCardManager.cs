/*
 * Tracks a key card made of a base and six parts, showing each collected piece as a copy in a
 * rotating UI holder. LoadData rebuilds the holder from DataManager flags and removes the matching
 * world pieces, while AddPart adds one piece during play. Both raise cardTic and call CheckCard,
 * which marks the card collected in DataManager once seven pieces are counted. DoneLoad removes
 * all world parts, and RemoveCard destroys the holder, which stops its rotation.
 */
using UnityEngine;


public class KeyCardManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is still null for any caller that runs before this object's first
    /// frame.
    /// </summary>
    public static KeyCardManager Ins;
    public GameObject cardHolderUI;
    public GameObject keyBase;
    public GameObject keyPartAmada;
    public GameObject keyPartShurin;
    public GameObject keyPartWilrem;
    public GameObject keyPartArk;
    public GameObject keyPartCount;
    public GameObject keyPartEnd;

    public GameObject[] inGameParts;
    public GameObject inGameBase;

    public bool cardDestroyed;

    /// <summary>
    /// Counts the pieces added through LoadData or AddPart; seven means the base plus all six
    /// parts.
    /// </summary>
    public int cardTic = 0;

    

    void Start()
    {
        Ins = this;
    }

    public void LoadData()
    {
        if (DataManager.Ins.keyBase)
        {
            Instantiate(keyBase, cardHolderUI.transform);
            foreach (GameObject part in inGameParts)
            {
                // Parts are skipped by name, so any part that shares the name of element 2 or 3
                // also keeps its layer; every other part moves to layer 8 once the base is held.
                if (part.name != inGameParts[2].name && part.name != inGameParts[3].name)
                {

                    part.layer = 8;
                }
            }

            Destroy(inGameBase);
            cardTic++;
        }
        // The flags map to world parts as Amada 0, Shurin 1, Ark 4, Wilrem 5, Count 2 and End 3.
        if (DataManager.Ins.keyPartAmada)
        {
            Instantiate(keyPartAmada, cardHolderUI.transform);
            Destroy(inGameParts[0]);
            cardTic++;
        }
        if (DataManager.Ins.keyPartShurin)
        {
            Instantiate(keyPartShurin, cardHolderUI.transform);
            Destroy(inGameParts[1]);
            cardTic++;
        }
        if (DataManager.Ins.keyPartArk)
        {
            Instantiate(keyPartArk, cardHolderUI.transform);
            Destroy(inGameParts[4]);
            cardTic++;
        }
        if (DataManager.Ins.keyPartWilrem)
        {
            Instantiate(keyPartWilrem, cardHolderUI.transform);
            Destroy(inGameParts[5]);
            cardTic++;
        }
        if (DataManager.Ins.keyPartCount)
        {
            Instantiate(keyPartCount, cardHolderUI.transform);
            Destroy(inGameParts[2]);
            cardTic++;
        }
        if (DataManager.Ins.keyPartEnd)
        {
            Instantiate(keyPartEnd, cardHolderUI.transform);
            Destroy(inGameParts[3]);
            cardTic++;
        }
        CheckCard();
    }

    public void DoneLoad()
    {
        // Marks the card collected without changing cardTic and without adding UI pieces.
        Destroy(inGameParts[0]);
        Destroy(inGameParts[1]);
        Destroy(inGameParts[2]);
        Destroy(inGameParts[3]);
        Destroy(inGameParts[4]);
        Destroy(inGameParts[5]);
        DataManager.Ins.CardCollect = true;
    }

    public void AddPart(int key)
    {
        // Keys 1 to 7 map to base, Amada, Shurin, Wilrem, Ark, Count and End. Any other key adds
        // nothing, and a repeated key counts again toward seven.
        switch (key)
        {
            case 1:
                Instantiate(keyBase, cardHolderUI.transform);

                foreach(GameObject part in inGameParts)
                {
                    if (part.name != inGameParts[2].name && part.name != inGameParts[3].name)
                    {
                         
                        part.layer = 8;
                    }
                }
                cardTic++;
                break;
            case 2:
                Instantiate(keyPartAmada, cardHolderUI.transform);
                cardTic++;
                break;
            case 3:
                Instantiate(keyPartShurin, cardHolderUI.transform);
                cardTic++;
                break;
            case 4:
                Instantiate(keyPartWilrem, cardHolderUI.transform);
                cardTic++;
                break;
            case 5:
                Instantiate(keyPartArk, cardHolderUI.transform);
                cardTic++;
                break;
            case 6:
                Instantiate(keyPartCount, cardHolderUI.transform);
                cardTic++;
                break;
            case 7:
                Instantiate(keyPartEnd, cardHolderUI.transform);
                cardTic++;
                break;
        }
        CheckCard();
     }

    void CheckCard()
    {
        // For example, the base plus six parts gives 7 and sets CardCollect, while six pieces
        // leave the flag unchanged.
        if (cardTic == 7)
        {
            DataManager.Ins.CardCollect = true;
        }
    }

    public void RemoveCard()
    {
        Destroy(cardHolderUI);
        cardDestroyed = true;
    }

    void Update()
    {
        // The flag stops Update from using the holder after RemoveCard destroys it. The turn is
        // 0.5 degree per frame, so the speed follows the frame rate.
        if (!cardDestroyed)
        {
            cardHolderUI.transform.Rotate(Vector3.right *.5f);
        }
    }
}

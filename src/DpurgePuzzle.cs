/*
 * Runs a three-button puzzle. Each of three groups of three number wheels starts at a random
 * reading. Pressing a group's button spins its wheels back to zero and records that group's digits
 * in press order. Purge fills the order array and DataManager.Ins.endSeq three digits per slot, so
 * endSeq[0..2] hold the first group pressed, [3..5] the second and [6..8] the third. Once all
 * three buttons are pressed, two random ID digits go into endSeq[9] and [10] and PurgeLines
 * starts, looping the head's spoken and animated readout of the groups in that order and then the
 * ID, with ReadLines turning each digit into a clip and animator state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DpurgePuzzle : MonoBehaviour
{
    public static DpurgePuzzle Ins;
    public GameObject[] PurgeButtons;
    public GameObject[] p1Wheels;
    public GameObject[] p2Wheels;
    public GameObject[] p3Wheels;

    /// <summary>
    /// Digits shown by the first group's wheels. Index 0 is 0 or 1 and indices 1 and 2 are 0 to 9;
    /// the three entries line up with the three wheels of the group.
    /// </summary>
    public int[] p1val = new int [3];
    public int[] p2val = new int [3];
    public int[] p3val = new int [3];

    public GameObject headAnim;
    public AudioSource headAudio;
    /// <summary>
    /// Indices 0 to 9 are spoken digits, 10 plays before the sequence, 11 after each group and 12
    /// before the ID, so at least 13 clips are needed.
    /// </summary>
    public AudioClip[] lines;

    /// <summary>
    /// Button names in press order; a null entry marks a slot not yet filled, which is how Purge
    /// finds the next slot.
    /// </summary>
    string[] order = new string[3];

    /// <summary>
    /// Each flag is set when its button is pressed and is never cleared here, so the all-pressed
    /// test in Purge stays true afterwards.
    /// </summary>
    bool b1Pressed;
    bool b2Pressed;
    bool b3Pressed;

    /// <summary>
    /// Two extra random digits, 0 to 9, that go into endSeq[9] and [10] and are read out after the
    /// groups.
    /// </summary>
    int idNumA;
    int idNumB;

    void Start()
    {
        Ins = this;

        // Random.Range with int bounds excludes the upper bound, so the leading wheel gets 0 or 1
        // and the others 0 to 9. Each step is 36 degrees on x, so a value of 7 sits at 252
        // degrees.
        p1val[0] = Random.Range(0,2);
        p1Wheels[0].transform.localEulerAngles = new Vector3(36 * p1val[0],0,0);
        p1val[1] = Random.Range(0,10);
        p1Wheels[1].transform.localEulerAngles = new Vector3(36 * p1val[1],0,0);
        p1val[2] = Random.Range(0,10);
        p1Wheels[2].transform.localEulerAngles = new Vector3(36 * p1val[2],0,0);

        p2val[0] = Random.Range(0,2);
        p2Wheels[0].transform.localEulerAngles = new Vector3(36 * p2val[0],0,0);
        p2val[1] = Random.Range(0,10);
        p2Wheels[1].transform.localEulerAngles = new Vector3(36 * p2val[1],0,0);
        p2val[2] = Random.Range(0,10);
        p2Wheels[2].transform.localEulerAngles = new Vector3(36 * p2val[2],0,0);

        p3val[0] = Random.Range(0,2);
        p3Wheels[0].transform.localEulerAngles = new Vector3(36 * p3val[0],0,0);
        p3val[1] = Random.Range(0,10);
        p3Wheels[1].transform.localEulerAngles = new Vector3(36 * p3val[1],0,0);
        p3val[2] = Random.Range(0,10);
        p3Wheels[2].transform.localEulerAngles = new Vector3(36 * p3val[2],0,0);

        idNumA = Random.Range(0,10);
        idNumB = Random.Range(0,10);
    }

    /// <summary>
    /// Endless narration loop. It plays the intro clip with the Sequence state, then for each slot
    /// of order reads that group's three digits 1 second apart followed by the Purged clip, then
    /// the ID clip and both ID digits, and starts over. The slots are read in the same order as the
    /// endSeq layout Purge wrote.
    /// </summary>
    IEnumerator PurgeLines(){
        while (true)
        {
            headAudio.clip = lines[10];
            headAudio.Play();
            headAnim.GetComponent<Animator>().Play("Sequence");
            yield return new WaitForSeconds(2);
            // An entry that matches none of the three names produces no speech for that slot.
            for (int i = 0; i < order.Length; i++)
            {
                if(order[i] == "Button1"){
                    ReadLines(p1val[0]);
                    yield return new WaitForSeconds(1);
                    ReadLines(p1val[1]);
                    yield return new WaitForSeconds(1);
                    ReadLines(p1val[2]);
                    yield return new WaitForSeconds(1);
                    headAudio.clip = lines[11];
                    headAudio.Play();                    
                    headAnim.GetComponent<Animator>().Play("Purged");
                    yield return new WaitForSeconds(2);
                }

                if(order[i] == "Button2"){
                    ReadLines(p2val[0]);
                    yield return new WaitForSeconds(1);
                    ReadLines(p2val[1]);
                    yield return new WaitForSeconds(1);
                    ReadLines(p2val[2]);
                    yield return new WaitForSeconds(1);
                    headAudio.clip = lines[11];
                    headAudio.Play();                    
                    headAnim.GetComponent<Animator>().Play("Purged");
                    yield return new WaitForSeconds(2);
                }

                if(order[i] == "Button3"){
                    ReadLines(p3val[0]);
                    yield return new WaitForSeconds(1);
                    ReadLines(p3val[1]);
                    yield return new WaitForSeconds(1);
                    ReadLines(p3val[2]);
                    yield return new WaitForSeconds(1);
                    headAudio.clip = lines[11];
                    headAudio.Play();                    
                    headAnim.GetComponent<Animator>().Play("Purged");
                    yield return new WaitForSeconds(2);
                }
            }

            headAudio.clip = lines[12];
            headAudio.Play();
            headAnim.GetComponent<Animator>().Play("ID");
            yield return new WaitForSeconds(2);
            ReadLines(idNumA);
            yield return new WaitForSeconds(1);
            ReadLines(idNumB);
            yield return new WaitForSeconds(2);
        }
    }

    /// <summary>
    /// Plays one digit on the head, using the digit as both the clip index and the animator state
    /// name. Keys outside 0 to 9 match no case and do nothing. The head has one AudioSource, so
    /// each call replaces whatever clip it was playing.
    /// </summary>
    void ReadLines(int key)
    {
        switch (key)
        {
            case 0:
                headAudio.clip = lines[0];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("0");
                break;
            case 1:
                headAudio.clip = lines[1];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("1");
                break;
            case 2:
                headAudio.clip = lines[2];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("2");
                break;
            case 3:
                headAudio.clip = lines[3];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("3");
                break;
            case 4:
                headAudio.clip = lines[4];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("4");
                break;
            case 5:
                headAudio.clip = lines[5];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("5");
                break;
            case 6:
                headAudio.clip = lines[6];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("6");
                break;
            case 7:
                headAudio.clip = lines[7];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("7");
                break;
            case 8:
                headAudio.clip = lines[8];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("8");
                break;
            case 9:
                headAudio.clip = lines[9];
                headAudio.Play();                  
                headAnim.GetComponent<Animator>().Play("9");
                break;                                                         
        }
    }
    /// <summary>
    /// The pressed button's name picks the group. The button sinks 1 unit on local z with a bounce
    /// and is moved to layer 0 once that tween ends.
    /// </summary>
    public void Purge(Transform incoming)
    {
        incoming.DOLocalMove(new Vector3 (0,0,-1), 0.5f).SetRelative(true).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            incoming.gameObject.layer = 0;
        });
        AudioManager.Ins.PlaySound(SoundIndex.musicbox, 1, 0);

        if(incoming.name == "Button1"){
            // Adding -36 times the value to the start angle set in Start brings each wheel back to
            // 0. For p1val {1,4,7}, the wheels turn by -36, -144 and -252 degrees. The 0.8, 0.9
            // and 1.0 second durations make them settle one after another.
            p1Wheels[0].transform.DOLocalRotate(new Vector3 (-36 * p1val[0],0,0),0.8f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            p1Wheels[1].transform.DOLocalRotate(new Vector3 (-36 * p1val[1],0,0),0.9f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            p1Wheels[2].transform.DOLocalRotate(new Vector3 (-36 * p1val[2],0,0),1.0f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            b1Pressed = true;
            AudioManager.Ins.PlaySound(SoundIndex.elevator6, 20, 7);

            // The first empty slot of order takes this button, and its digits go to endSeq
            // starting at three times the slot index. When slots 0 and 1 are taken, slot 2 is
            // written whether or not it was empty. Example: pressing Button2, Button1, Button3
            // puts p2val in endSeq[0..2], p1val in [3..5] and p3val in [6..8].
            if(order[0] == null){
                order[0] = "Button1";
                DataManager.Ins.endSeq[0] = p1val[0];
                DataManager.Ins.endSeq[1] = p1val[1];
                DataManager.Ins.endSeq[2] = p1val[2];
            }else if ( order[1] == null){
                order[1] = "Button1";
                DataManager.Ins.endSeq[3] = p1val[0];
                DataManager.Ins.endSeq[4] = p1val[1];
                DataManager.Ins.endSeq[5] = p1val[2];
            }else{
                order[2] = "Button1";
                DataManager.Ins.endSeq[6] = p1val[0];
                DataManager.Ins.endSeq[7] = p1val[1];
                DataManager.Ins.endSeq[8] = p1val[2];
            }
        }

        if(incoming.name == "Button2"){
            AudioManager.Ins.PlaySound(SoundIndex.elevator5, 19, 7);
            p2Wheels[0].transform.DOLocalRotate(new Vector3 (-36 * p2val[0],0,0),0.8f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            p2Wheels[1].transform.DOLocalRotate(new Vector3 (-36 * p2val[1],0,0),0.9f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            p2Wheels[2].transform.DOLocalRotate(new Vector3 (-36 * p2val[2],0,0),1.0f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            b2Pressed = true;

            if(order[0] == null){
                order[0] = "Button2";
                DataManager.Ins.endSeq[0] = p2val[0];
                DataManager.Ins.endSeq[1] = p2val[1];
                DataManager.Ins.endSeq[2] = p2val[2];
            }else if ( order[1] == null){
                order[1] = "Button2";
                DataManager.Ins.endSeq[3] = p2val[0];
                DataManager.Ins.endSeq[4] = p2val[1];
                DataManager.Ins.endSeq[5] = p2val[2];
            }else{
                order[2] = "Button2";
                DataManager.Ins.endSeq[6] = p2val[0];
                DataManager.Ins.endSeq[7] = p2val[1];
                DataManager.Ins.endSeq[8] = p2val[2];
            }            
        }

        if(incoming.name == "Button3"){
            AudioManager.Ins.PlaySound(SoundIndex.elevator4, 18, 7);
            p3Wheels[0].transform.DOLocalRotate(new Vector3 (-36 * p3val[0],0,0),0.8f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            p3Wheels[1].transform.DOLocalRotate(new Vector3 (-36 * p3val[1],0,0),0.9f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            p3Wheels[2].transform.DOLocalRotate(new Vector3 (-36 * p3val[2],0,0),1.0f, RotateMode.LocalAxisAdd).SetRelative(true).SetEase(Ease.OutBounce);
            b3Pressed = true;

            if(order[0] == null){
                order[0] = "Button3";
                DataManager.Ins.endSeq[0] = p3val[0];
                DataManager.Ins.endSeq[1] = p3val[1];
                DataManager.Ins.endSeq[2] = p3val[2];
            }else if ( order[1] == null){
                order[1] = "Button3";
                DataManager.Ins.endSeq[3] = p3val[0];
                DataManager.Ins.endSeq[4] = p3val[1];
                DataManager.Ins.endSeq[5] = p3val[2];
            }else{
                order[2] = "Button3";
                DataManager.Ins.endSeq[6] = p3val[0];
                DataManager.Ins.endSeq[7] = p3val[1];
                DataManager.Ins.endSeq[8] = p3val[2];
            }

        }

        // This is checked after every press, so the ID digits are stored and narration starts on
        // the press that sets the last flag. The coroutine is started by its name string, so
        // renaming PurgeLines breaks this call at run time rather than at compile time.
        if(b1Pressed && b2Pressed && b3Pressed){
            DataManager.Ins.endSeq[9] = idNumA;
            DataManager.Ins.endSeq[10] = idNumB;

            StartCoroutine("PurgeLines");
        }
    }
}

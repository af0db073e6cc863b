/*
 * Drives one coloured player piece, named by its color string. Start turns that name into a base
 * colour and records the pose to return to. Each physics step, the key tied to the name decides
 * whether the player is out. While the key is held, the piece is pushed toward the world origin.
 * When it is released, the piece eases back to its start. GameManager hears only the switches
 * between out and in, and an out player's lid flashes random colours on the beat.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{   
    public bool isOut = false;
    private float walkSpeed = 2f;
    private int maxFrames = 60;
    private int rhythmFrames = 15;
    public GameObject playerBase;
    public GameObject playerLid;
    public GameManager gm;
    public string color = "";

    private Rigidbody rb;
    private Collider col;

    private Vector3 size;
    private Vector3 startPosition;
    private Quaternion startRotation;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
        col = gameObject.GetComponent<Collider>();
        size = col.bounds.size;

        startPosition = transform.position;
        startRotation = transform.rotation;
        // The colour is read once here, so changing color later alters which key works but not the
        // base colour.
        changePlayerColor(getColorFromText(color));
    }

    /// <summary>
    /// Indexes match colorValues and the key list in handleWalking.
    /// </summary>
    static string[] colorTexts = { 
        "blue_playercolor", 
        "green_playercolor", 
        "magenta_playercolor",
        "orange_playercolor",
        "purple_playercolor",
        "red_playercolor",
        "cyan_playercolor",
        "yellow_playercolor"}; 

    static Color[] colorValues = { 
        new Color(55f, 55f, 55f), 
        new Color(55f, 55f, 55f),
        new Color(55f, 55f, 55f),
        new Color(55f, 55f, 55f),
        new Color(55f, 55f, 55f),
        new Color(55f, 55f, 55f),
        new Color(55f, 55f, 55f),
        new Color(55f, 55f, 55f)};

    private int frameCounter;
    private void FixedUpdate()
    {
        handleWalking();

        if (frameCounter < maxFrames - 1)
        {
            frameCounter++;
        }
        else
        {
            frameCounter = 0;
        }

        if (frameCounter % rhythmFrames == 0)
        {
            if (isOut)
            {
                // Each channel is drawn from 0.5 to 1, which keeps the lid colour bright.
                changeLidColor(new Color(UnityEngine.Random.Range(0.5f, 1f), UnityEngine.Random.Range(0.5f, 1f), UnityEngine.Random.Range(0.5f, 1f)));
            }
        } 
    }

    private void handleWalking(){
        Boolean walking = false;

        // && binds tighter than ||, so a key counts only for its own colour. For example, B moves
        // only the blue_playercolor player.
        if (Input.GetKey(KeyCode.B) && color == colorTexts[0] || Input.GetKey(KeyCode.Z) && color == colorTexts[1] || Input.GetKey(KeyCode.M) && color == colorTexts[2]
            || Input.GetKey(KeyCode.C) && color == colorTexts[3] || Input.GetKey(KeyCode.R) && color == colorTexts[4] || Input.GetKey(KeyCode.S) && color == colorTexts[5]
            || Input.GetKey(KeyCode.I) && color == colorTexts[6] || Input.GetKey(KeyCode.L) && color == colorTexts[7]) {
            walking = true;
        }
        
        if (walking)
        {   
            // The count changes only on the switch from in to out, so GameManager's total equals
            // the number of keys held.
            if (!isOut){
                gm.updatePlayersOut(1);
            }
            isOut = true;
            var originPosition = Vector3.zero;
            // -position moved toward zero by one step gives a vector from the player toward the
            // origin. For example, at (3,0,4) with step 2×0.02, the force is (-3,0,-4) scaled to
            // length 4.96.
            var moveDirection = Vector3.MoveTowards(-transform.position, originPosition, walkSpeed * Time.deltaTime);
            rb.AddForceAtPosition(moveDirection, transform.position);

        }else{
            if(isOut){
                gm.updatePlayersOut(-1);
            }
            isOut = false;
            // Velocities are cleared so leftover physics motion does not fight MovePosition. The
            // piece returns at twice walkSpeed, and its rotation snaps back at once.
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            var movePosition = Vector3.MoveTowards(transform.position, startPosition, walkSpeed * 2 * Time.deltaTime);
            rb.MovePosition(movePosition);
            rb.MoveRotation(startRotation);
        }
    }

    private void OnTriggerEnter(Collider other)
    {   
        if (other.CompareTag("Enemy")){
        }
    }

    private void changeLidColor(Color color)
    {
        var renderer = playerLid.GetComponent<MeshRenderer>();
        // A new material is made on each call, so only this renderer changes colour and other
        // objects are unaffected. The one it replaces is destroyed, so materials do not pile up.
        var newMat = new Material(Shader.Find("Standard"));
        newMat.color = color;
        Destroy(renderer.material);
        renderer.material = newMat;
    }

    private void changePlayerColor(Color colorValue){
        var renderer = playerBase.GetComponent<MeshRenderer>();
        var newMat = new Material(Shader.Find("Standard"));
        newMat.color = colorValue;
        renderer.material = newMat;
    }
    
    /// <summary>
    /// If no name matches, index stays 0 and the first colour is returned.
    /// </summary>
    private Color getColorFromText(string colorText){
        var index = 0;
        // If a name appears more than once, the last match wins. A null name throws at Equals.
        for (var i = 0; i < colorTexts.Length; i++){
            if (colorText.Equals(colorTexts[i])){
                index = i;
                Debug.Log(index);
            }
        }
        return colorValues[index];
    }
}

/*
 * Drives one collectible trash item. The first touch by the object named Mop disables its
 * collider, hides its sprite, plays particles and a class-specific sound, and reports type and
 * class to MissionManagerScript. Touching an object named Magnet makes the item move toward that
 * object each frame while missionStatus is isPlaying, until it is collected. A restart status
 * restores collected or pulled items, and a repeating timer pulses the item's scale.
 */
using UnityEngine;

public class TrashItemScript : MonoBehaviour {
    private MissionManagerScript missionManagerScript;

    public TrashType trashType;
    public TrashClass trashClass;

    //The collected trash spot prefab
    private GameObject trashItemSprite;
    private ParticleSystem collectedParticleSystem;
    private ParticleSystem junkParticles;
    /// <summary>
    /// scaleItem first shrinks for 8 steps of 0.009, then swings between counter 0 and 5, so the
    /// scale oscillates between 0.072 and 0.027 below its original size.
    /// </summary>
    private bool scaled = true;
    private int scaleCounter = 8;
    private float scaleFactor = 0.009f;

    //Powerup Items
    private bool thereIsaMagnet;
    private GameObject powerUpMagnetSprite;

    void Start() {
        missionManagerScript = GameObject.Find("MissionManager").GetComponent<MissionManagerScript>();

        trashItemSprite = transform.FindChild("Sprite").gameObject;

        //Item etc
        collectedParticleSystem = transform.FindChild("ParticleSystem").GetComponent<ParticleSystem>();

        //Collected spot and Junk particles
        junkParticles = transform.FindChild("JunkParticle").GetComponent<ParticleSystem>();

        thereIsaMagnet = false;
        // scaleItem runs every 0.08 s after a 0.1 s delay, independent of mission status.
        InvokeRepeating("scaleItem", 0.1f, 0.08f);
    }

    void Update() {
        switch (MissionManagerScript.missionStatus) {
            case MissionStatus.isPlaying:
                if (thereIsaMagnet) {
                    FollowTheMagnet();
                }
                break;
            case MissionStatus.isRestarted:
                SetRestart();
                break;
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {

    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.name == "Mop") {//Check if the mop hit the trash
            // Disabling the collider first keeps the item from being counted again;
            // FollowTheMagnet and SetRestart also read it as the collected flag.
            transform.GetComponent<Collider2D>().enabled = false;
            collectedParticleSystem.Play();//Activate particles
            trashItemSprite.SetActive(false);//Disable mesh
            
            // An AllTrash class plays no sound.
            switch (trashClass) {
                case TrashClass.Glass:
                    GameAudio.SFXPlay(GameAudio.SfxTrashGlass, false, 0.4f);
                    break;
                case TrashClass.Metal:
                    GameAudio.SFXPlay(GameAudio.SfxTrashMetal, false, 0.4f);
                    break;
                case TrashClass.Organic:
                    GameAudio.SFXPlay(GameAudio.SfxTrashOrganic, false, 0.4f);
                    break;
                case TrashClass.Paper:
                    GameAudio.SFXPlay(GameAudio.SfxTrashPaper, false, 0.4f);
                    break;
                case TrashClass.Plastic:
                    GameAudio.SFXPlay(GameAudio.SfxTrashPlastic, false, 0.4f);
                    break;
            }

            missionManagerScript.TrashCount(trashType, trashClass);
            if (junkParticles != null) junkParticles.Stop();

        } else if (collider.gameObject.name == "Magnet") {
            // The item follows the last magnet it touched.
            powerUpMagnetSprite = collider.gameObject;
            thereIsaMagnet = true;
        }
    }

    private void FollowTheMagnet() {
        // Moves up to 0.2 units per axis on each Update call.
        float speed = 0.2f;
        if (transform.GetComponent<Collider2D>().enabled) {
            float newX = Mathf.MoveTowards(transform.position.x, powerUpMagnetSprite.transform.position.x, speed);
            float newY = Mathf.MoveTowards(transform.position.y, powerUpMagnetSprite.transform.position.y, speed);
            transform.position = new Vector3(newX, newY, transform.position.z);
        } else {
            // Once the item is collected, the pull stops.
            thereIsaMagnet = false;
        }
    }

    private void SetRestart() {
        // Only collected items and items a magnet is pulling are reset; re-enabling the collider
        // and clearing the magnet flag keep repeated restart frames from resetting twice.
        if (transform.GetComponent<Collider2D>().enabled && !thereIsaMagnet)
            return;

        // Returns the item to the local origin of its parent.
        transform.localPosition = new Vector3(0, 0, 0);
        transform.GetComponent<Collider2D>().enabled = true;
        trashItemSprite.SetActive(true);
        if (junkParticles != null) junkParticles.Play();
        thereIsaMagnet = false;
    }

    private void scaleItem()
    {
        if (!scaled)
        {
            transform.localScale += new Vector3(scaleFactor, scaleFactor, 0);
            scaleCounter++;
            if (scaleCounter == 5)
            {
                scaled = true;
            }
        }
        else
        {
            transform.localScale -= new Vector3(scaleFactor, scaleFactor, 0);
            scaleCounter--;
            if (scaleCounter == 0)
            {
                scaled = false;
            }
        }
    }
}

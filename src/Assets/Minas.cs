/*
 * Implements a mine that the player arms and that explodes on the next contact. Pressing Return
 * opens a one-second window. If the player enters the trigger during that window, the mine swaps
 * its sprite, plays a sound and arms itself. Once armed, a later entry by the player calls Herido,
 * and a later entry by an enemy deals one point of damage. Either case spawns an explosion that
 * lasts one second, plays its sound and destroys the mine.
 */
using UnityEngine;

public class Minas : MonoBehaviour
{
    [SerializeField]
    private UIManager interfaz;
    [SerializeField]
    private GameObject explosion; 
    [SerializeField]
    private Sprite minaOn;
    public bool estadoBomba;
    private bool intro;

    [SerializeField]
    private AudioClip activacion;

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip soundexplosion;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            intro = true;
            // Each press schedules its own OffIntro, so an earlier pending call can close the
            // window before a full second passes after a later press.
            Invoke("OffIntro", 1.0f);
        }

    }
    
    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (estadoBomba == false & other.CompareTag("Player") & intro)
        {
            GetComponent<SpriteRenderer>().sprite = minaOn;
            audioSource.PlayOneShot(activacion);
            estadoBomba = true;
        }
        else 
        {
            if (estadoBomba && other.CompareTag("Player"))
            {
                Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1.0f);

                audioSource.PlayOneShot(soundexplosion);
                other.gameObject.GetComponent<PlayerMovement>().Herido();
                Destroy(gameObject);
            }
            else if (estadoBomba && other.CompareTag("Enemigo"))
            {
                Destroy(Instantiate(explosion, transform.position, Quaternion.identity), 1.0f);

                audioSource.PlayOneShot(soundexplosion);
                other.gameObject.GetComponent<MoveZombie>().TomarDaño(1);
                Destroy(gameObject);
            }
        }
    }
    private void OffIntro()
    {
        intro = false;
    }
}

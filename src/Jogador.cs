/*
 * Moves the player each frame from the raw Horizontal and Vertical input axes.
 */
using UnityEngine;


public class Jogador : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigidbody;
    
    [SerializeField] public float velocidade;
    // Update is called once per frame
    void Update()
    {
        float eixoX = Input.GetAxisRaw("Horizontal");
        float eixoY = Input.GetAxisRaw("Vertical");
        Vector2 velocity = new Vector2(eixoX, eixoY);
        // Normalizing keeps diagonals from being faster: (1, 1) becomes about (0.71, 0.71), and no
        // input stays at zero.
        velocity = velocity.normalized;

        rigidbody.velocity = velocity * velocidade;
    }
}

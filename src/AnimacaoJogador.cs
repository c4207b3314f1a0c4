/*
 * Sets the walk flag and mirrors the sprite from the Rigidbody2D velocity, once per frame in
 * LateUpdate.
 */
using UnityEngine;

public class AnimacaoJogador : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigidbody;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Animator animator;

    private void LateUpdate()
    {
        Vector2 velocity = rigidbody.velocity;
        if (velocity.x != 0 || velocity.y != 0)
        {
            animator.SetBool("andando", true);
        }
        else
        {
            animator.SetBool("andando", false);
        }

        // The sprite is mirrored while moving right. With zero horizontal speed neither branch
        // runs, so purely vertical movement keeps the last facing.
        if (velocity.x > 0)
        {
            spriteRenderer.flipX = true;
        }
        else if (velocity.x < 0)
        {
            spriteRenderer.flipX = false;
        }
    }
}

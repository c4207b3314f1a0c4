/*
 * Sets the Animator walk flag whenever the Rigidbody2D moves on either axis, and mirrors the
 * sprite by horizontal direction, once per frame in LateUpdate.
 */
using UnityEngine;

public class AnimacaoJogadorMaisNova : MonoBehaviour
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

        // The sprite is mirrored while moving left. Zero horizontal speed leaves flipX as it was,
        // so vertical-only movement keeps the last facing.
        if (velocity.x < 0)
        {
            spriteRenderer.flipX = true;
        }
        else if (velocity.x > 0)
        {
            spriteRenderer.flipX = false;
        }
    }
}

/*
 * Moves the goalkeeper. It sways from side to side while waiting and dives once per kick; Game
 * calls Waiting before each kick and one Jump method as the ball nears.
 */
using System.Collections;
using UnityEngine;

public class GoalkeeperAI : MonoBehaviour
{
    public Animator animator;
    private float prevX;
    private bool isWaiting = true;
    public bool isJumped = false;

    void Start()
    {
        Waiting();
    }

    public void Waiting()
    {
        // Coroutines cannot start on an inactive object, so an inactive keeper is left as it is.
        if (!gameObject.activeSelf)
        {
            return;
        }
        isJumped = false;

        animator.SetBool("jumpUp", false);
        animator.SetBool("jumpLeft", false);
        animator.SetBool("JumpRight", false);

        prevX = GetComponent<Transform>().position.x;

        // Stopping by name first keeps only one sway loop running.
        StopCoroutine("WaitProcess");
        StartCoroutine("WaitProcess");
    }

    IEnumerator WaitProcess()
    {
        while (isWaiting)
        {
            // Moves to x = 0.5 and then to x = -0.5, one second each, with holds between; one
            // cycle takes 4.9 s.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0.5f, "time", 1f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2.4f);

            iTween.MoveTo(gameObject, iTween.Hash("x", -0.5f, "time", 1f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2.5f);
        }
    }

    public void JumpRight(float x)
    {
        // The dive covers three times the ball's offset, so an offset of 0.5 gives a move of 1.5;
        // any result larger than 3 either way becomes 3.
        x = (x - GetComponent<Transform>().position.x) * 3;
        StopCoroutine("WaitProcess");
        isJumped = true;
        animator.SetBool("JumpRight", true);
        if (Mathf.Abs(x)>3) {
            x = 3;
        }
        iTween.MoveBy(gameObject, iTween.Hash("x", x, "speed", 5, "easetype", iTween.EaseType.easeOutSine));
    }

    public void JumpLeft(float x)
    {
        // Like JumpRight, three times the offset; a value beyond 3 either way becomes -3.
        x = (x - GetComponent<Transform>().position.x) * 3;
        StopCoroutine("WaitProcess");
        isJumped = true;
        animator.SetBool("jumpLeft", true);
        if (Mathf.Abs(x)>3) {
            x = -3;
        }
        iTween.MoveBy(gameObject, iTween.Hash("x", x, "speed", 5, "easetype", iTween.EaseType.easeOutSine));
    }

    public void JumpUp()
    {
        StopCoroutine("WaitProcess");
        isJumped = true;
        animator.SetBool("jumpUp", true);
        // iTween.Stop with no arguments stops every tween in the scene, so the keeper stays in
        // place.
        iTween.Stop();
    }

    void Update()
    {
        if (isWaiting)
        {
            // Passes the animator the change in x per frame times 100, so the sway animation
            // matches the movement.
            animator.SetFloat("velocity", (GetComponent<Transform>().position.x - prevX) * 100);
            prevX = GetComponent<Transform>().position.x;
        }
    }
}

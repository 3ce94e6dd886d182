/*
 * Plays a short animation, chosen by Number, each time this object is enabled, and hides the
 * object when it ends. Each DOTween move starts in the OnComplete callback of the one before, so
 * the steps run strictly one after another. Each target is computed from the position at the
 * moment that step starts. Awake stores the starting world position so the sliding patterns can
 * jump back to it between slides, and because the last callback deactivates the object, enabling
 * it again replays the pattern.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiHandleCtrl : MonoBehaviour
{
    /// <summary>
    /// Selects the pattern in OnEnable: 0 to 4 each play one; any other value plays nothing and
    /// leaves the object active.
    /// </summary>
    public int Number;
    
    /// <summary>
    /// World position taken in Awake, which runs before the first OnEnable; cases 1 and 3 snap back
    /// to it, so if the object is moved later they still return to this spot.
    /// </summary>
    private Vector3 FristPos;

	private void Awake ()
    {
        FristPos = transform.position;

    }
	/// <summary>
	/// OnEnable runs on every activation, so the pattern plays each time the object is shown, not
	/// just once.
	/// </summary>
	private void OnEnable () {
		
        switch(Number)
        {
            // Case 0: three left–right shakes of 10 units, 0.5 s each, six steps in 3 s; each pair
            // cancels out, so the object ends where it started before being hidden.
            case 0:
                transform.DOMove(transform.position + Vector3.left * 10, 0.5f).OnComplete(delegate
                {
                    transform.DOMove(transform.position + Vector3.right * 10, 0.5f).OnComplete(delegate
                    {
                        transform.DOMove(transform.position + Vector3.left * 10, 0.5f).OnComplete(delegate
                        {
                            transform.DOMove(transform.position + Vector3.right * 10, 0.5f).OnComplete(delegate
                            {
                                transform.DOMove(transform.position + Vector3.left * 10, 0.5f).OnComplete(delegate
                                {
                                    transform.DOMove(transform.position + Vector3.right * 10, 0.5f).OnComplete(delegate
                                    {
                                        gameObject.SetActive(false);
                                    });
                                });

                            });
                            
                        });
                        
                    });
                });
                break;

            case 1:
                // Case 1: two down–up bobs of 0.3 units (2 s), which bring it back to its start,
                // then three 1.5-unit slides to the right of 1 s each, every slide followed by a
                // snap back to FristPos; about 5 s in all.
                transform.DOMove(transform.position + Vector3.down * 0.3f, 0.5f).OnComplete(delegate
                {
                    transform.DOMove(transform.position + Vector3.up * 0.3f, 0.5f).OnComplete(delegate
                    {
                        transform.DOMove(transform.position + Vector3.down * 0.3f, 0.5f).OnComplete(delegate
                        {
                            transform.DOMove(transform.position + Vector3.up * 0.3f, 0.5f).OnComplete(delegate
                            {
                                transform.DOMove(transform.position + Vector3.right * 1.5f, 1.0f).OnComplete(delegate
                                {
                                    // Snapping before the next DOMove makes every slide start from
                                    // the same point instead of drifting a further 1.5 units each
                                    // time.
                                    transform.position = FristPos;
                                    transform.DOMove(transform.position + Vector3.right * 1.5f, 1.0f).OnComplete(delegate
                                    {
                                        transform.position = FristPos;
                                        transform.DOMove(transform.position + Vector3.right * 1.5f, 1.0f).OnComplete(delegate
                                        {
                                            transform.position = FristPos;
                                            gameObject.SetActive(false);
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
                break;

            case 2:
                // Case 2: three down–up bobs of 0.3 units, 0.5 s per step, 3 s in all, ending at
                // the starting height.
                transform.DOMove(transform.position + Vector3.down * 0.3f, 0.5f).OnComplete(delegate
                {
                    transform.DOMove(transform.position + Vector3.up * 0.3f, 0.5f).OnComplete(delegate
                    {
                        transform.DOMove(transform.position + Vector3.down * 0.3f, 0.5f).OnComplete(delegate
                        {
                            transform.DOMove(transform.position + Vector3.up * 0.3f, 0.5f).OnComplete(delegate
                            {
                                transform.DOMove(transform.position + Vector3.down * 0.3f, 0.5f).OnComplete(delegate
                                {
                                        transform.DOMove(transform.position + Vector3.up * 0.3f, 0.5f).OnComplete(delegate
                                    {
                                        gameObject.SetActive(false);
                                    });
                                });
                            });
                        });
                    });
                });
                break;

            case 3:
                // Case 3: two right–left shakes of 0.3 units (2 s), then six upward slides of 2.7
                // units at 1 s each, each reset to FristPos, so about 8 s before hiding.
                transform.DOMove(transform.position + Vector3.right * 0.3f, 0.5f).OnComplete(delegate
                {
                    transform.DOMove(transform.position + Vector3.left * 0.3f, 0.5f).OnComplete(delegate
                    {
                        transform.DOMove(transform.position + Vector3.right * 0.3f, 0.5f).OnComplete(delegate
                        {
                            transform.DOMove(transform.position + Vector3.left * 0.3f, 0.5f).OnComplete(delegate
                            {
                                transform.DOMove(transform.position + Vector3.up * 2.7f, 1.0f).OnComplete(delegate
                                {
                                    transform.position = FristPos;
                                    transform.DOMove(transform.position + Vector3.up * 2.7f, 1.0f).OnComplete(delegate
                                    {
                                        transform.position = FristPos;
                                        transform.DOMove(transform.position + Vector3.up * 2.7f, 1.0f).OnComplete(delegate
                                        {
                                            transform.position = FristPos;
                                            transform.DOMove(transform.position + Vector3.up * 2.7f, 1.0f).OnComplete(delegate
                                            {
                                                transform.position = FristPos;
                                                transform.DOMove(transform.position + Vector3.up * 2.7f, 1.0f).OnComplete(delegate
                                                {
                                                    transform.position = FristPos;
                                                    transform.DOMove(transform.position + Vector3.up * 2.7f, 1.0f).OnComplete(delegate
                                                    {
                                                        transform.position = FristPos;
                                                        gameObject.SetActive(false);
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
                break;

            case 4:
                // Case 4: four down–up swings of 40 units, 0.5 s per step, eight steps and 4 s in
                // all; like cases 0 and 2 it never resets to FristPos and relies on the moves
                // cancelling out.
                transform.DOMove(transform.position + Vector3.down * 40, 0.5f).OnComplete(delegate
                {
                    transform.DOMove(transform.position + Vector3.up * 40, 0.5f).OnComplete(delegate
                    {
                        transform.DOMove(transform.position + Vector3.down * 40, 0.5f).OnComplete(delegate
                        {
                            transform.DOMove(transform.position + Vector3.up * 40, 0.5f).OnComplete(delegate
                            {
                                transform.DOMove(transform.position + Vector3.down * 40, 0.5f).OnComplete(delegate
                                {
                                    transform.DOMove(transform.position + Vector3.up * 40, 0.5f).OnComplete(delegate
                                    {
                                        transform.DOMove(transform.position + Vector3.down * 40, 0.5f).OnComplete(delegate
                                        {
                                            transform.DOMove(transform.position + Vector3.up * 40, 0.5f).OnComplete(delegate
                                            {
                                                // Deactivating inside the final callback is what
                                                // ends the pattern; until then the object stays
                                                // visible.
                                                gameObject.SetActive(false);
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
                break;
        }
	}
}

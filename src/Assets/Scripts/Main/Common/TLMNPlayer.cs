/*
 * A TLMN seat whose initPlayer only calls the base reset.
 */
using UnityEngine;

public class TLMNPlayer : Player {

    public override void initPlayer()
    {
        base.initPlayer();
    }
}

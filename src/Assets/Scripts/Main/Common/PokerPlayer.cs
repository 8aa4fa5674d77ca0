/*
 * A poker seat whose initPlayer only calls the base reset.
 */
using UnityEngine;

public class PokerPlayer : Player {

    public override void initPlayer()
    {
        base.initPlayer();
    }
}

/*
 * A Sam seat whose initPlayer only calls the base reset.
 */
using UnityEngine;

public class SamPlayer : Player {

    public override void initPlayer()
    {
        base.initPlayer();
    }
}

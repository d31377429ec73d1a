// The start, in Unity's place: wires the scene's scripts to the SiteManager, seeds the dice,
// calls Start() and pumps the frames until the oni team has won or the time is up.
// Arguments: the seed (default 1) and the game seconds to play (default 300).
using DG.Tweening;
using UnityEngine;

int seed = args.Length > 0 ? int.Parse(args[0]) : 1;
int seconds = args.Length > 1 ? int.Parse(args[1]) : 300;
const float Frame = 0.1f;

SiteManager siteManager = new SiteManager();
siteManager.ButtonCscr = new ButtonController();
siteManager.CharaMSC = new CharaManager();

Random.InitState(seed);
siteManager.Start();

for(int frame = 0; frame < seconds / Frame && siteManager.OniWinFlg == 0; frame++)
{
    DOTween.ManualUpdate(Frame, Frame);
}

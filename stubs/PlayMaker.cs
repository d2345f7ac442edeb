// Stand-in for HutongGames.PlayMaker: PlayerManager imports the namespace and uses none of its types.
namespace HutongGames.PlayMaker
{
}

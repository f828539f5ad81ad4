using Common;
using UnityEngine;

public class WorldStageAwardHandler : MonoBehaviour
{
    public GameObject myAwardItemPrefab;
    public GameObject myDropPlayablePrefab;
    public GameObject myAttractPlayablePrefab;
    public float myMinDist = 2;
    public float myMaxDist = 5;

    // Start is called before the first frame update
    void Start()
    {
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    void OnDestroy()
    {
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    /// <summary>
    /// Claims only stage-behaviour awards on the current map and returns false for others so
    /// another handler can take them.
    /// </summary>
    private bool HandleAward(PlayerAwardMsg msg)
    {
        if (msg.SourceData.SourceOperate != SourceOperate.WorldStageAward)
        {
            return false;
        }
        var award = msg.SourceData as AsMapEntity;
        if(award == null || award.MapId != MeManager.Instance.CurrentMapId)
        {
            return false;
        }
        
        var myGround = MapRoot.Instance.myMap.GetComponent<MyGridGround>();
        var startPos = myGround.GridToPos(award.Pos);

        foreach(var item in msg.DataList)
        {
            var obj = Instantiate(myAwardItemPrefab);
            obj.transform.position = startPos;
            obj.GetComponent<WorldAwardItem>().Init(item.Id);

            // Mathf.Sin and Mathf.Cos take radians, so the 0 to 360 range is read as radians; the
            // angle is still random all the way around.
            var theta = RandomUtils.Range(0f, 360f);
            var dist = RandomUtils.Range(myMinDist, myMaxDist);
            var endPos = startPos + new Vector3(dist * Mathf.Sin(theta), 0, dist * Mathf.Cos(theta));
            var group = MyPlayableUtility.PlayPlayable(myDropPlayablePrefab, obj.gameObject, endPos);
            // When the drop animation ends, the item is drawn toward the player's character.
            group.OnStop += Playable_OnStop;
        }

        return true;
    }

    private void Playable_OnStop(MyPlayable playable)
    {
        var attract = MyPlayableUtility.PlayPlayable(myAttractPlayablePrefab, playable.mySource, MapRoot.Instance.myMeCharacter.gameObject);
        // The item is taken when it reaches the character.
        attract.OnStop += p => Destroy(p.mySource);
    }
}

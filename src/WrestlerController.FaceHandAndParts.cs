/*
 * Shows the wrestler's face and hand shapes by switching meshes on and off as keyed timing tracks
 * advance, and forwards parts, shape, belt and save-data requests to m_WrestlerEditParts.
 * SetFaceMeshRenderer and SetHandMeshRenderer fill m_FaceMesh and m_HandMesh with renderers found
 * by name under the head and bust nodes. AddHandMesh loads extra hand models into m_HandMesh slots
 * from ADD_HAND_START_INDEX and parents them to the hand bones. faceHandAnimationUpdate picks one
 * playing animation by a fixed priority and looks up its face and hand tracks by animation name.
 * It walks their KeyNum cursors up to the current play time, toggles those mesh slots, and stores
 * the tracks back under the same name. The mesh arrays have to be filled before the update runs,
 * and AddHandMesh needs the bust node and its base hand meshes already loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Xft;
using BattleObservables;
using BattleDefinition;
using BattleParameter;
using MatchDefinition;
using WrestlerDefinition;
using MasterData;
using System.Linq;
using Player;

//選手制御クラス
public partial class WrestlerController : MonoBehaviour
{
    /// <summary>
    /// One key of a face or hand track: once the play time passes Time, the mesh or move-bone
    /// numbered MeshNumber is applied.
    /// </summary>
    public class FaceHandAnimData
    {
        public FaceHandAnimData(float time, BattleConst.eFaceHandAnimType type, int meshNumber)
        {
            this.Time = time;
            this.Type = type;
            this.MeshNumber = meshNumber;
        }

        public float Time;                      // キー
        public BattleConst.eFaceHandAnimType Type;  // 顔/手別
        public int MeshNumber;                  // メッシュ番号
    }
    /// <summary>
    /// A track of keys for one animation name; KeyNum is a cursor into Data that persists between
    /// frames and is advanced by faceHandAnimationUpdate.
    /// </summary>
    public class FaceHandAnimInfo
    {
        public int Length;
        /// <summary>
        /// Index of the next key to test; for hand tracks -1 means a non-looping track has finished
        /// and no further keys are applied until the cursor is rewound.
        /// </summary>
        public int KeyNum;
        public List<FaceHandAnimData> Data;
    }
    /// <summary>
    /// Slot indices into m_HandMesh: 0 to 7 are the meshes found under the bust by
    /// SetHandMeshRenderer, and each slot from ADD_HAND_START_INDEX is 8 plus the position of a
    /// model in AddHandMesh's file table.
    /// </summary>
    private enum eHAND
    {
        RIGHT_OPEN = 0,
        RIGHT_OPEN_TWIST = 1,
        RIGHT_GRIP = 2,
        RIGHT_FINGER_GUN = 3,
        LEFT_OPEN = 4,
        LEFT_OPEN_TWIST = 5,
        LEFT_GRIP = 6,
        LEFT_FINGER_GUN = 7,
        ADD_HAND_START_INDEX = 8,      // 追加の手:スタート.
        RIGHT_BULLET_CLUB = ADD_HAND_START_INDEX,
        RIGHT_FINGER_2,
        RIGHT_FINGER_3,
        RIGHT_THUMB,
        LEFT_BULLET_CLUB,
        LEFT_FINGER_2,
        LEFT_FINGER_3,
        LEFT_THUMB,
        MAX,               //最大.
    };
    /// <summary>
    /// Effect key pairing a time with an effect type, an index and the name of the node it belongs
    /// to.
    /// </summary>
    public class EffAnimData
    {
        public EffAnimData(float time, BattleConst.eEffectAnimType type, int index, string nodeName)
        {
            this.Time = time;
            this.Type = type;
            this.Index = index;
            this.NodeName = nodeName;
        }
        public float Time;
        public BattleConst.eEffectAnimType Type;
        public int Index;
        public string NodeName;
    }
    /// <summary>
    /// Track of effect keys with a cursor and loop counter, shaped like FaceHandAnimInfo.
    /// </summary>
    public class EffAnimInfo
    {
        public int Length;
        public int KeyNum;
        public int LoopCnt;
        public List<EffAnimData> Data;
    }

    /// <summary>
    /// Runs per frame: playTime is the chosen animation's time modulo its length, so a repeated
    /// playback folds back into one cycle. Each key whose Time is below playTime is applied in
    /// order, and the last one passed decides what is visible. Example: face keys at 0.1, 0.5 and
    /// 0.9 with the cursor at 0 and playTime 0.6 apply keys 0 and 1, then stop at key 2 because 0.6
    /// is not greater than 0.9.
    /// </summary>
    private void faceHandAnimationUpdate()
    {
        FaceHandAnimInfo animInfo = null;
        FaceHandAnimInfo handInfo = null;
        float playTime = 0.0f;
        bool loop = false;
        // Sources are checked in a fixed order: common, performance, skill, skill loop, escape,
        // giveup, gacha, training; only the first one playing drives the face and hands.
        if (m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL)
        {
            string animName = BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
                BattleConst.eAnimationType.COMMON, false, false, false);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            // Example: a common time of 2.5 with a length of 1.0 gives a playTime of 0.5.
            playTime = GetCommonPlayTime() % GetCommonPlayLength();
        }
        else if (m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL)
        {
            string animName = BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK,
                BattleConst.eAnimationType.PERFORMANCE, false, false, false);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetPerformancePlayTime() % GetPerformancePlayLength();
        }
        else if (m_SkillPlayAnimNum != -1)
        {
            // The skill data decides whether the rope variant of the animation name is used; the
            // write-back below repeats this lookup so both build the same name.
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillPlayAnimNum);
            bool ropeAnim = skillInfoData.IsPlayRopeAnim();

            string animName = BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction,
                BattleConst.eAnimationType.SKILL, false, false, ropeAnim);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetSkillPlayTime() % GetSkillPlayLength();
        }
        else if (m_SkillLoopPlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillLoopPlayAnimNum);
            bool ropeAnimLoop = skillInfoData.IsPlayRopeAnimLoop();

            string animName = BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction,
                BattleConst.eAnimationType.SKILL, true, false, ropeAnimLoop);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetSkillLoopPlayTime() % GetSkillLoopPlayLength();
            // Only the skill-loop source sets loop, which makes finished tracks restart at key 0
            // instead of stopping.
            loop = true;
        }
        else if (m_EscapePlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_EscapePlayAnimNum);
            bool ropeAnimEscape = skillInfoData.IsPlayRopeAnimEscape();

            string animName = BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction,
                BattleConst.eAnimationType.ESCAPE, false, false, ropeAnimEscape);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetEscapePlayTime() % GetEscapePlayLength();
        }
        else if (m_GiveupPlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_GiveupPlayAnimNum);
            bool ropeAnimGiveup = skillInfoData.IsPlayRopeAnimGiveup();

            string animName = BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction,
                BattleConst.eAnimationType.GIVEUP, false, false, ropeAnimGiveup);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetGiveupPlayTime() % GetGiveupPlayLength();
        }
        else if (m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL)
        {
            string animName = BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction,
                BattleConst.eAnimationType.GACHA, false, false, false);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetGachaPlayTime() % GetGachaPlayLength();
        }
        else if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
        {
            string animName = BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction,
                BattleConst.eAnimationType.TRAINING, false, false, false);

            animInfo = m_FaceAnimInfo[animName];
            handInfo = m_HandAnimInfo[animName];
            playTime = GetTrainingPlayTime() % GetTrainingPlayLength();
        }

        // With no source playing, both tracks stay null and no keys advance, but the glove check
        // below still runs.
        if (animInfo != null)
        {
            // A playTime that did not move forward means the cycle wrapped, restarted or paused;
            // both cursors go back to 0 and the keys up to playTime are applied again, so a paused
            // animation ends on the same mesh.
            if (playTime <= m_FaceHandAnimOldTime)
            {
                animInfo.KeyNum = 0;
                handInfo.KeyNum = 0;
            }
            // Stays -1 unless a face key is applied this frame, so the beard is only changed when
            // the face changes.
            int moveBoneIndex = -1;
            // When SetFaceMeshRenderer found the first face mesh, expressions are shown by
            // swapping the seven meshes; otherwise each key's MeshNumber goes to
            // changeFaceMoveBone. The loop below assumes all seven slots were filled whenever slot
            // 0 was.
            if (m_FaceMesh[0] != null)
            {
                // Data[KeyNum] is read before any bounds test, so a track needs at least one key
                // and a cursor inside the list.
                while (playTime > animInfo.Data[animInfo.KeyNum].Time)
                {
                    // メッシュ表示初期化.
                    for (int i = 0; i < 7; i++)
                    {
                        m_FaceMesh[i].gameObject.SetActive(false);
                    }

                    // メッシュ表示.
                    m_FaceMesh[animInfo.Data[animInfo.KeyNum].MeshNumber].gameObject.SetActive(true);
                    moveBoneIndex = animInfo.Data[animInfo.KeyNum].MeshNumber;

                    // Moving the cursor before the end test lets the last key be applied before
                    // the track is treated as finished.
                    animInfo.KeyNum++;

                    // 最後のキーならば終了する.
                    if (animInfo.KeyNum >= animInfo.Data.Count)
                    {
                        if (loop)
                        {
                            animInfo.KeyNum = 0;
                        }
                        else
                        {
                            // A non-looping face track parks on its last key, which stays below
                            // playTime, so that key is applied again on each later frame.
                            animInfo.KeyNum = animInfo.Data.Count - 1;
                        }
                        break;
                    }
                }
            }
            else
            {
                // Same cursor walk as above, but the face is posed through the edit parts' move
                // bones instead of mesh visibility.
                while (playTime > animInfo.Data[animInfo.KeyNum].Time)
                {
                    m_WrestlerEditParts.changeFaceMoveBone(animInfo.Data[animInfo.KeyNum].MeshNumber);
                    moveBoneIndex = animInfo.Data[animInfo.KeyNum].MeshNumber;
                    animInfo.KeyNum++;

                    // 最後のキーならば終了する.
                    if (animInfo.KeyNum >= animInfo.Data.Count)
                    {
                        if (loop)
                        {
                            animInfo.KeyNum = 0;
                        }
                        else
                        {
                            animInfo.KeyNum = animInfo.Data.Count - 1;
                        }
                        break;
                    }
                }
            }

#region	ヒゲ変形.
            // The beard follows the face key number through both a move bone and a blend mesh.
            if (moveBoneIndex >= 0)
            {
                m_WrestlerEditParts.changeHigeMoveBone(moveBoneIndex);
                m_WrestlerEditParts.changeHigeMoveBlendMesh(moveBoneIndex);
            }
#endregion	// ヒゲ変形.

            // Unlike the face track, a finished non-looping hand track is marked -1 and stops
            // applying keys until a rewind resets it.
            if (handInfo.KeyNum != -1)
            {
                while (playTime > handInfo.Data[handInfo.KeyNum].Time)
                {
                    // メッシュ番号妥当性.
                    int meshNum = handInfo.Data[handInfo.KeyNum].MeshNumber;
                    // Keys whose mesh number is out of range or whose slot has no renderer are
                    // skipped, but the cursor still moves past them.
                    if (0 <= meshNum && meshNum < HAND_MESH_MAX && m_HandMesh[meshNum] != null)
                    {
                        //右手
                        if (m_RightHandFlag[meshNum])
                        {
                            for (int i = 0; i < HAND_MESH_MAX; i++)
                            {
                                if (m_RightHandFlag[i] == false) continue;
                                if (m_HandMesh[i] == null) continue;
                                m_HandMesh[i].gameObject.SetActive(false);
                            }
                        }
                        //左手
                        else
                        {
                            for (int i = 0; i < HAND_MESH_MAX; i++)
                            {
                                if (m_RightHandFlag[i] == true) continue;
                                if (m_HandMesh[i] == null) continue;
                                m_HandMesh[i].gameObject.SetActive(false);
                            }
                        }

                        m_HandMesh[meshNum].gameObject.SetActive(true);
                    }

                    handInfo.KeyNum++;

                    // 最後のキーまで表示したら終了.
                    if (handInfo.KeyNum >= handInfo.Data.Count)
                    {
                        if (loop)
                        {
                            handInfo.KeyNum = 0;
                        }
                        else
                        {
                            handInfo.KeyNum = -1;
                        }
                        break;
                    }
                }
            }
            m_FaceHandAnimOldTime = playTime;
        }

        // Runs after the key updates on every frame, so with boxing gloves every hand mesh ends up
        // hidden whatever the tracks chose.
        if (m_WrestlerEditParts.IsBoxingGlove())
        {
            for (int i = 0; i < HAND_MESH_MAX; i++)
            {
                if (m_HandMesh[i] != null)
                {
                    m_HandMesh[i].gameObject.SetActive(false);
                }
            }
        }

        // 使用した顔と手の情報をdictionary登録する
        if (m_CommonPlayAnimNum != BattleConst.eCommonAnim.NULL)
        {
            // Rebuilds the name by the same priority and inputs as the lookup above and stores
            // both tracks, with their moved KeyNum cursors, under it for the next frame.
            string animName = BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
                BattleConst.eAnimationType.COMMON, false, false, false);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_PerfAnimNum != BattleConst.ePerformanceAnim.NULL)
        {
            string animName = BattleConst.GetWrestlerAnimName((int)m_PerfAnimNum, BattleConst.eAction.ATTACK,
                BattleConst.eAnimationType.PERFORMANCE, false, false, false);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_SkillPlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillPlayAnimNum);
            bool ropeAnim = skillInfoData.IsPlayRopeAnim();

            string animName = BattleConst.GetWrestlerAnimName(m_SkillPlayAnimNum, m_SkillPlayAction,
                BattleConst.eAnimationType.SKILL, false, false, ropeAnim);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_SkillLoopPlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_SkillLoopPlayAnimNum);
            bool ropeAnimLoop = skillInfoData.IsPlayRopeAnimLoop();

            string animName = BattleConst.GetWrestlerAnimName(m_SkillLoopPlayAnimNum, m_SkillLoopPlayAction,
                BattleConst.eAnimationType.SKILL, true, false, ropeAnimLoop);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_EscapePlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_EscapePlayAnimNum);
            bool ropeAnimEscape = skillInfoData.IsPlayRopeAnimEscape();

            string animName = BattleConst.GetWrestlerAnimName(m_EscapePlayAnimNum, m_EscapePlayAction,
                BattleConst.eAnimationType.ESCAPE, false, false, ropeAnimEscape);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_GiveupPlayAnimNum != -1)
        {
            SkillInfoData skillInfoData = MonoSingleton<SkillInfo>.instance.GetData(m_GiveupPlayAnimNum);
            bool ropeAnimGiveup = skillInfoData.IsPlayRopeAnimGiveup();

            string animName = BattleConst.GetWrestlerAnimName(m_GiveupPlayAnimNum, m_GiveupPlayAction,
                BattleConst.eAnimationType.GIVEUP, false, false, ropeAnimGiveup);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_GachaPlayAnimNum != BattleConst.eGachaAnim.NULL)
        {
            string animName = BattleConst.GetWrestlerAnimName((int)m_GachaPlayAnimNum, m_GachaAction,
                BattleConst.eAnimationType.GACHA, false, false, false);

            m_FaceAnimInfo[animName] = animInfo;
            m_HandAnimInfo[animName] = handInfo;
        }
        else if (m_TrainingPlayAnimNum != BattleConst.eTrainingAnim.NULL)
		{
			string animName = BattleConst.GetWrestlerAnimName((int)m_TrainingPlayAnimNum, m_TrainingPlayAction,
				BattleConst.eAnimationType.TRAINING, false, false, false);

			m_FaceAnimInfo[animName] = animInfo;
			m_HandAnimInfo[animName] = handInfo;
		}
	}

    //可視設定
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    /// <summary>
    /// 顔メッシュレンダラー設定
    /// </summary>
    public void SetFaceMeshRenderer()
    {
        // メッシュを一旦全て消去.
        for (int i = 0; i < 7; i++)
        {
            m_FaceMesh[i] = null;
        }
        // Without a HEAD node all seven slots stay null, which makes faceHandAnimationUpdate pose
        // the face through move bones.
        if (m_WrestlerEditParts.GetPartsNodeTop(BattleConst.ePartsNode.HEAD) == null)
        {
            return;
        }
        // This overload of GetComponentsInChildren returns only renderers on active objects, so a
        // face mesh that is hidden at this point is not put in a slot.
        MeshRenderer[] meshArray = m_WrestlerEditParts.GetPartsNodeTop(BattleConst.ePartsNode.HEAD).GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshArray.Length; i++)
        {
            // Each mesh name maps to a fixed slot from 0 to 6; if a name appears twice the later
            // renderer wins.
            if (meshArray[i].name == "mesh_face_e0m0")
            {
                m_FaceMesh[0] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_face_e0m1")
            {
                m_FaceMesh[1] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_face_e0m2")
            {
                m_FaceMesh[2] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_face_e1m0")
            {
                m_FaceMesh[3] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_face_e1m1")
            {
                m_FaceMesh[4] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_face_e1m2")
            {
                m_FaceMesh[5] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_face_e2m3")
            {
                m_FaceMesh[6] = meshArray[i];
            }
        }
    }

    /// <summary>
    /// 手メッシュレンダラー設定
    /// </summary>
    public void SetHandMeshRenderer()
    {
        // メッシュを一旦全て消去.
        for (int i = 0; i < HAND_MESH_MAX; i++)
        {
            m_HandMesh[i] = null;
        }
        // Without a BUST node every hand slot stays null and faceHandAnimationUpdate skips all
        // hand keys.
        if (m_WrestlerEditParts.GetPartsNodeTop(BattleConst.ePartsNode.BUST) == null)
        {
            return;
        }

        // Only active renderers are returned, and only slots 0 to 7 are filled here; slots from
        // ADD_HAND_START_INDEX are left null until AddHandMesh.
        MeshRenderer[] meshArray = m_WrestlerEditParts.GetPartsNodeTop(BattleConst.ePartsNode.BUST).GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < meshArray.Length; i++)
        {
            if (meshArray[i].name == "mesh_hand_r0")
            {
                int num = (int)eHAND.RIGHT_OPEN;
                m_HandMesh[num] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_hand_r1")
            {
                // Every slot except the two open hands is hidden as it is found, so each hand
                // starts with its open mesh showing.
                int num = (int)eHAND.RIGHT_OPEN_TWIST;
                m_HandMesh[num] = meshArray[i];
                m_HandMesh[num].gameObject.SetActive(false);
            }
            else if (meshArray[i].name == "mesh_hand_r2")
            {
                int num = (int)eHAND.RIGHT_GRIP;
                m_HandMesh[num] = meshArray[i];
                m_HandMesh[num].gameObject.SetActive(false);
            }
            else if (meshArray[i].name == "mesh_hand_r3")
            {
                int num = (int)eHAND.RIGHT_FINGER_GUN;
                m_HandMesh[num] = meshArray[i];
                m_HandMesh[num].gameObject.SetActive(false);
            }
            else if (meshArray[i].name == "mesh_hand_l0")
            {
                int num = (int)eHAND.LEFT_OPEN;
                m_HandMesh[num] = meshArray[i];
            }
            else if (meshArray[i].name == "mesh_hand_l1")
            {
                int num = (int)eHAND.LEFT_OPEN_TWIST;
                m_HandMesh[num] = meshArray[i];
                m_HandMesh[num].gameObject.SetActive(false);
            }
            else if (meshArray[i].name == "mesh_hand_l2")
            {
                int num = (int)eHAND.LEFT_GRIP;
                m_HandMesh[num] = meshArray[i];
                m_HandMesh[num].gameObject.SetActive(false);
            }
            else if (meshArray[i].name == "mesh_hand_l3")
            {
                int num = (int)eHAND.LEFT_FINGER_GUN;
                m_HandMesh[num] = meshArray[i];
                m_HandMesh[num].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 手メッシュレンダラー追加
    /// </summary>
    public void AddHandMesh()
    {
        // Models are loaded from this folder plus a variant folder, e.g.
        // "Parts/hand/ofg/mesh_hand_r4".
        string path = "Parts/hand/";

        // 追加メッシュのファイル名.
        string[] ADD_MESH_RES_FILENAME_TBL =
        {
            "mesh_hand_r4",    // 右手_指3本.
            "mesh_hand_r5",    // 右手_親指.
            "mesh_hand_r6",    // 右手_指2本.
            "mesh_hand_r7",    // 右手_ビッグガン.
            "mesh_hand_l4",    // 左手_指3本.
            "mesh_hand_l5",    // 左手_親指.
            "mesh_hand_l6",    // 左手_指2本.
            "mesh_hand_l7",    // 左手_ビッグガン.
        };

        //追加メッシュ計算
        int ADD_MESH_NUM = ADD_MESH_RES_FILENAME_TBL.Length;

        // アームモデル名.
        string armModelName = m_WrestlerEditParts.GetArmModelName();

        // ボディモデル名.
        string bustModelName = m_WrestlerEditParts.GetBustModelName();

        // ファイル名に付与するバリエーション文字.
        string varcodeFilename = "normal/";

        // アームやボディの種類から、ファイル名をどう変えるかを変更する.
        bool isOfg = false; // 男色系か?
        // The bust check comes first, so a cp032_001 bust uses its own folder even with an _ofg
        // arm, and only the ofg folder turns on the reversed material order.
        if (bustModelName.Contains("cp032_001"))
        {
            varcodeFilename = "cp032_001/";
        }
        else if (armModelName.Contains("_ofg"))
        {
            varcodeFilename = "ofg/";
            isOfg = true;
        }

        // バスト部を探索.
        Transform[] bustChildArray = m_WrestlerEditParts.GetPartsNodeTop(BattleConst.ePartsNode.BUST).GetComponentsInChildren<Transform>();
        Transform bustHandL = null;
        Transform bustHandR = null;
        Material[] bustHandLMaterials = null;
        Material[] bustHandRMaterials = null;
        int bustMatIndexHandL = 0;
        int bustMatIndexHandR = 0;
        // Collects the two hand bones and the material arrays of the open-hand meshes; reading
        // MeshRenderer.materials in Unity returns instanced copies. If an open-hand mesh is not
        // found its count stays 0 and that side's added meshes get no materials.
        foreach (Transform child in bustChildArray)
        {
            if (child.name.Equals("l_hand"))
            {
                bustHandL = child;
                continue;
            }
            else if (child.name.Equals("r_hand"))
            {
                bustHandR = child;
                continue;
            }
            else if (child.name.Equals("mesh_hand_l0"))
            {
                MeshRenderer handMesh = child.GetComponent<MeshRenderer>();
                bustHandLMaterials = handMesh.materials;
                bustMatIndexHandL = handMesh.materials.Length;
                continue;
            }
            else if (child.name.Equals("mesh_hand_r0"))
            {
                MeshRenderer handMesh = child.GetComponent<MeshRenderer>();
                bustHandRMaterials = handMesh.materials;
                bustMatIndexHandR = handMesh.materials.Length;
                continue;
            }
        }

        // 指定されたメッシュを追加する.
        for (int i = 0; i < ADD_MESH_NUM; i++)
        {
            // HandMesh追加配列格納場所+アドバンスIndex.
            int hand_mesh = ((int)eHAND.ADD_HAND_START_INDEX) + i;

            // バリエーションの読み込みパス生成.
            string meshPath = path + varcodeFilename + ADD_MESH_RES_FILENAME_TBL[i];

            // モデル読み込み.
            GameObject modelAddMesh = MonoSingleton<GameDataMan>.instance.LoadInstanceModel(meshPath);
            m_HandMesh[hand_mesh] = modelAddMesh.GetComponent<MeshRenderer>();

            // Adding stops with a warning once the slot passes HAND_MESH_MAX, logging how far
            // through the table it got.
            if (hand_mesh >= HAND_MESH_MAX)
            {
                Debug.LogWarning("手の追加 メッシュオーバー[" + i + "/" + ADD_MESH_NUM + "]");
                break;
            }

            // 取り付け.
            if (m_RightHandFlag[hand_mesh])
            {
                modelAddMesh.transform.parent = bustHandR;
                Material[] m = new Material[bustMatIndexHandR];
                for (int j = 0; j < bustMatIndexHandR; j++)
                {
                    // For ofg the order is reversed: with three materials, j = 0, 1, 2 reads
                    // indices 2, 1, 0.
                    int index = isOfg ? bustMatIndexHandR - j - 1 : j;
                    m[j] = bustHandRMaterials[index];    // ABにねじれがあるため逆順に.
                }
                // The copied array is set as sharedMaterials, so the added mesh uses the same
                // material objects as the open hand.
                m_HandMesh[hand_mesh].sharedMaterials = m;
            }
            else
            {
                modelAddMesh.transform.parent = bustHandL;
                Material[] m = new Material[bustMatIndexHandL];
                for (int j = 0; j < bustMatIndexHandL; j++)
                {
                    int index = isOfg ? bustMatIndexHandL - j - 1 : j;
                    m[j] = bustHandLMaterials[index];    // ABにねじれがあるため逆順に.
                }
                m_HandMesh[hand_mesh].sharedMaterials = m;
            }

            // Indentity.
            modelAddMesh.transform.localPosition = Vector3.zero;
            modelAddMesh.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    //装備ノードのTop(バトル外用:パーツのTopとパーツの間のノード情報のみ)取得
    public GameObject GetPartsNode(BattleConst.ePartsNode node)
    {
        return m_WrestlerEditParts.GetPartsNodeTop(node);
    }

    //パーツをロードしてセット(バトル外用:ファイル指定)
    public void SetEditParts(string filename, bool player = false)
    {
        m_WrestlerEditParts.SetEditParts(filename, player, false);
    }

    //パーツをロードしてセット(バトル外用:パーツID指定)
    public void SetEditParts(int partsId, int colorNum)
    {
        // 現在のアニメーションの時間を取得
        float time = m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_FACE]
            [BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
            BattleConst.eAnimationType.COMMON, false, false, false)].time;

        // アニメーション停止
        AnimationStop();

        // パーツ指定
        m_WrestlerEditParts.SetEditParts(partsId, colorNum);

        // 待機ループに切り替える
        CommonPlay(BattleConst.eCommonAnim.MENU_STAND_LOOP, BattleConst.eAction.ATTACK);

        // 再生時間を同期
        if (m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_ALBACOAT] != null)
            m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_ALBACOAT][BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
                BattleConst.eAnimationType.COMMON, false, false, false)].time = time;

        // The time was read from the face node for the old clip before the parts change;
        // CommonPlay has since set MENU_STAND_LOOP, so the rebuilt name puts that time on the
        // stand loop. Body, face and waist are indexed without the null checks used for the coat
        // and boot lists. Example: an old clip at 1.2 s makes the stand loop continue from 1.2 s
        // on every node list.
        m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_BODY][BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
              BattleConst.eAnimationType.COMMON, false, false, false)].time = time;
        m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_FACE][BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
              BattleConst.eAnimationType.COMMON, false, false, false)].time = time;
        m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_WAIST][BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
              BattleConst.eAnimationType.COMMON, false, false, false)].time = time;

        // The boot list, like the coat list, may be missing, so it is only synced when present.
        if (m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_BOOT] != null)
        {
            m_Animations[(int)BattleConst.eNodeListNum.NODE_LIST_BOOT][BattleConst.GetWrestlerAnimName((int)m_CommonPlayAnimNum, m_CommonPlayAction,
                      BattleConst.eAnimationType.COMMON, false, false, false)].time = time;
        }
    }

    /// <summary>
    /// パーツをセットしプレビュー用のシェイプを適応
    /// </summary>
    /// <param name="partsIdArray"></param>
    /// <param name="colorNumArray"></param>
    public void SetEditPartsArray(int[] partsIdArray,int[] colorNumArray)
    {
        m_WrestlerEditParts.SetEditPartsArray(partsIdArray,colorNumArray);
    }


    /// <summary>
    /// セーブデータ指定で着せ替え（シェイプ, テクスチャ指定タイプ）
    /// </summary>
    public void SetEditPartsSaveData(string json, string shapeName)
    {
        m_WrestlerEditParts.SetEditPartsSaveData(json, shapeName);
    }

    public string GetEditPartsSaveData()
    {
        return m_WrestlerEditParts.GetEditPartsSaveData();
    }
    public string GetEditPartsSaveDataEx()
    {
        return m_WrestlerEditParts.GetEditPartsSaveDataEx();
    }

    /// <summary>
    /// 非表示パーツの削除名称をクリアする.
    /// </summary>
    public void ClearNoUseEditPartsName()
    {
        m_WrestlerEditParts.ClearNoUseEditPartsName();
    }


    //骨ノードリスト取得
    public Transform GetNode(string nodeName)
    {
        return m_WrestlerEditParts.GetAllNode(nodeName);
    }

    //シェイプ指定
    public void SetShape()
    {
        // The shape name from UserData is set before SetShape and SetSkinTex are called.
        m_WrestlerEditParts.SetShapeName(MonoSingleton<UserData>.instance.ShapeName);
        m_WrestlerEditParts.SetShape();
        m_WrestlerEditParts.SetSkinTex();
    }

    /// <summary>
    ///  ベルト装備
    /// </summary>
    public void SetChampionBelt(BattleConst.eChampionBelt belt)
    {
        m_WrestlerEditParts.SetChampionBelt(belt);
    }

    /// <summary>
    /// ベルト外し
    /// </summary>
    public void RemoveChampionBelt()
    {
        m_WrestlerEditParts.RemoveChampionBelt();
    }

    /// <summary>
    /// ベルト表示切り替え
    /// </summary>
    public void ChampionBeltVisible(bool visible)
    {
        m_WrestlerEditParts.ChampionBeltVisible(visible);
    }

    /// <summary>
    /// セコンド着ぐるみ適応
    /// </summary>
    public void TakeOnSupporter()
    {
        m_WrestlerEditParts.TakeOnSupporter();
    }

    /// <summary>
	/// ユーザーデータとの同期を無効にするかどうかを設定する
    /// </summary>
    /// <param name="flg"></param>
    public void SetDisableUpdateUserData(bool flg)
    {
        m_WrestlerEditParts.SetDisableUpdateUserData(flg);
    }

    /// <summary>
    /// エフェクト再生用アニメーション系のサウンド無効設定
    /// </summary>
    public void SetDisableEffectSound(bool flag)
    {
        // Only stores the flag; this file does not read it.
        m_DisableEffectSound = flag;
    }

    /// <summary>
    /// スプリングの有効/無効
    /// </summary>
    /// <param name="active"></param>
    public void SetActiveSpring(bool active)
    {
        m_WrestlerEditParts.SetActiveSpring(active);
    }

    /// <summary>
    /// Returns true only on the frame the left mouse button goes down and the touch, projected into
    /// the world, lands inside a box around the wrestler's local position. Example: with pos (0, 0,
    /// 5), left -1, right 1, down 0 and up 2, a touch at world (0.5, 1.5) hits and one at (1.2,
    /// 1.0) misses.
    /// </summary>
    public bool IsTouchBody(float left, float up, float right, float down)
    {
        if (Input.GetMouseButtonDown(0) == false) return false;

        Camera cam = MonoSingleton<GameCameraMan>.instance.GetCamera(GameCameraMan.eCamera.CAMERA_3D);
        // スクリーン座標のタッチした座標をワールド座標に変換.
        Vector3 screen = cam.ScreenToViewportPoint(Input.mousePosition);
        Vector3 pos = transform.localPosition;

        // ViewportToWorldPoint treats z as distance from the camera, so the wrestler's local z is
        // used as that depth.
        Vector3 v = new Vector3(screen.x, screen.y, pos.z);
        Vector3 world = cam.ViewportToWorldPoint(v);  // Z指定しないで変換してるので、手前方向(スクリーン側)へのタッチに対応していない.

        // Both box edges count as inside; a point equal to pos.x + left or pos.y + up still hits.
        bool isTouch = true;
        if (world.x < pos.x + left || world.x > pos.x + right) isTouch = false;            // 横領域外.
        if (world.y < pos.y + down || world.y > pos.y + up) isTouch = false;               // 縦領域外.

        return isTouch;
    }

}

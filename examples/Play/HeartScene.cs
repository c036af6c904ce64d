// The host's part: the heart surgery scene "5_HeartTransplant".
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Play.Layout;

namespace Play
{
	public static class HeartScene
	{
		static Transform hints;

		/// <summary>
		/// Tool order, from the numbers the scripts pass to HS_Tools.EnableTool; one array serves every level.
		///   All levels: 0 injection, 1 marker, 2 knife, 3 tissue, 4 spreader (opened: 5), 5 jhilri takes the membranes
		///   off (6), 6 jhilri takes the lungs out.
		///   Levels 2/3: the level's popup, whose close gives 5: jhilri, lungs back (the uncut ribs settle back: 10),
		///   10 jhilri, membranes back (spreader handle, closed: 11), 11 wound needle (12), 12 medicine (13), 13 bandage
		///   (well done).
		///   Levels 4/5: 7 clips (14), 14 pliers: eleven cuts, ribs onto the hand tray (15), 15 scissor: four vein cuts
		///   stop the heart (8), 8 tongs lift the heart onto the tray, the machine comes, pipes onto their sockets, fresh
		///   heart (level 4: the repair popup, whose close brings the tray) (16), 16 vein needle (8), 8 tongs massage the
		///   heart, it beats, the pipes turn clickable and clicked off give 9: jhilri, lungs back, ribs dragged back (10),
		///   and on as levels 2/3.
		/// </summary>
		public static void Build ()
		{
			Transform canvas = Make ("Canvas").transform;
			hints = Make ("Hints", canvas).transform;
			Transform chest = Make ("Chest", canvas).transform, tray = Make ("Tray", canvas, 0, -300).transform;
			var manager = Make ("ToolManager", canvas).Add<HS_Tools> ();
			manager.characterBody = Pic ("Body", chest);
			manager.charBodyLoc = "Zoom_Gameplay/Body/body_";
			manager.outsideColliders = Make ("OutsideColliders", chest);
			manager.cutParent = Make ("CutParent", chest);
			Transform outside = manager.outsideColliders.transform, cut = manager.cutParent.transform;
			GameObject heart = Pic ("Heart", chest, 300, 250);
			heart.Add<Heart_Animation> (h => { h.heart_loc = "Zoom_Gameplay/Heart/heart_"; h.freshHeart_loc = "Zoom_Gameplay/Heart/fresh_heart_"; });

			var injection = Tool<HS_Injection> (tray, "injection");
			GameObject syringe = Moving (injection);
			injection.piston = Pic ("piston", syringe.transform, 0, -127);
			injection.hint = Hint ("injection_hint");
			syringe.On ("Click", injection.InjectionClick);
			Spot ("InjectionCollider", outside, -500, 250);

			var marker = Tool<HS_Marker> (tray, "marker");
			marker.markerline_img = Fill (Pic ("markerline", cut, -300, 200));
			marker.hint = Hint ("marker_hint");
			Moving (marker).On ("Drag", marker.Marker_Drag);
			Spot ("MarkerCollider", cut, -300, 250);

			var knife = Tool<HS_Knife> (tray, "knife");
			GameObject blood = Pic ("knife_blood", cut, -100, 250, true, false);
			blood.Box (40, 40);
			knife.blood_image = Fill (blood);
			knife.cut_image = Fill (Pic ("knife_cut", cut, -200, 200, true, false));
			knife.hint = Hint ("knife_hint");
			Moving (knife).On ("Drag", knife.KnifeDrag);
			Spot ("KnifeCollider", cut, -200, 250);

			var tissue = Tool<HS_Tissue> (tray, "tissue");
			tissue.blood_img = knife.blood_image;
			tissue.bloodytissue_img = Pic ("bloody_tissue", Moving (tissue).transform, 0, 0, true, false).GetComponent<Image> ();
			tissue.hint = Hint ("tissue_hint");

			var strecher = Tool<HS_Strecher> (tray, "strecher");
			GameObject frame = Moving (strecher), spreaderBody = Pic ("strecher_body", frame.transform, 31), side = Pic ("strecher_side", frame.transform, -31);
			strecher.handle = Pic ("handle", spreaderBody.transform, 0, 40);
			strecher.handle.On ("Click", strecher.OpenStrecher);
			strecher.yellowheart_img = Sized (Pic ("yellow_heart", chest, 300, 300), 200);
			strecher.openwound_img = Sized (Pic ("open_wound", cut, 0, 200), 100);
			strecher.strecher_hint = Hint ("strecher_hint");
			strecher.handle_hint = Hint ("handle_hint");
			strecher.gameObject.Add<HS_StrecherCollision> (s => {
				s.s_left = spreaderBody;
				s.s_right = side;
				s.yellowheart_img = strecher.yellowheart_img;
				s.openwound_img = strecher.openwound_img;
			});
			Spot ("StrecherCollider", cut, 0, 250);

			var jhilri = Tool<HS_Jhilri> (tray, "jhilri", true, false);
			GameObject inpos = Pic ("jhilri_inpos", Moving (jhilri).transform, 0, 0, true, false);
			var membranes = inpos.Add<HS_JhilriAnimation> ();
			inpos.On ("Click", membranes.JhilriClick);
			membranes.tray_jhilri = jhilri.gameObject;
			membranes.jhilri_left = Pic ("jhilri_left", chest, -120, 50);
			membranes.jhilri_right = Pic ("jhilri_right", chest, 120, 50);
			membranes.lung_left = Pic ("lung_left", chest, -180, 50);
			membranes.lung_right = Pic ("lung_right", chest, 180, 50);
			GameObject[] spots = new GameObject[4];
			string[] sides = { "JhilriCollider_", "LungCollider_", "LungBack_", "JhilriBack_" };
			for (int i = 0; i < 4; i++) {
				spots [i] = Make (sides [i].TrimEnd ('_') + "s", chest, active: i == 0);
				Spot (sides [i] + "left", spots [i].transform, -400 + 200 * i, 150);
				Spot (sides [i] + "right", spots [i].transform, -300 + 200 * i, 150);
			}
			membranes.jhilri_coll = spots [0];
			membranes.lung_coll = spots [1];
			membranes.lungback_coll = spots [2];
			membranes.jhilriback_coll = spots [3];
			jhilri.jhilriremove_hint_l = Hint ("jhilriremove_hint_l");
			jhilri.jhilriremove_hint_r = Hint ("jhilriremove_hint_r");
			jhilri.lungsremove_hint_l = Hint ("lungsremove_hint_l");
			jhilri.lungsremove_hint_r = Hint ("lungsremove_hint_r");
			jhilri.lungback_hint_l = Hint ("lungback_hint_l");
			jhilri.lungback_hint_r = Hint ("lungback_hint_r");
			jhilri.jhilriback_hint_l = Hint ("jhilriback_hint_l");
			jhilri.jhilriback_hint_r = Hint ("jhilriback_hint_r");

			// Ribs: clip slots, cut points, the skeleton and the spot it goes back to.
			Transform ribs = Make ("SkeletonParent", chest).transform;
			GameObject clipSlots = Make ("ClipSlots", chest), cutPoints = Make ("PlierColliders", chest);
			var clips = Tool<HS_Clips> (tray, "clips", true, false);
			GameObject clip = Moving (clips);
			clip.Box (40, 40);
			clip.Add<HS_ClipCollision> (c => { c.clipcoll = clipSlots; c.pliercoll = cutPoints; c.skeletonParent = ribs.gameObject; });
			clips.clip_hints = Row ("clip_slot", clipSlots.transform, 11, -500, 50, "ClipColliderTag", "image");
			var pliers = Tool<HS_Pliers> (tray, "pliers");
			pliers.plier1 = Pic ("plier1", Moving (pliers).transform);
			pliers.plier2 = Pic ("plier2", Moving (pliers).transform);
			pliers.plier_hints = Row ("plier_point", cutPoints.transform, 11, -500, -50, "PlierColliderTag", "object");
			GameObject skeleton = Pic ("Skeleton", ribs, 500, 250);
			skeleton.Box (40, 40);
			skeleton.Drags (skeleton.Add<HS_Skeleton> (s => s.plier_colliders = cutPoints));
			pliers.skeleton = skeleton;

			// The hand tray slides in from the left, away from every target; the massage spot rides on it.
			GameObject handtray = Pic ("Handtray", chest, -1100, -200);
			handtray.Box (60, 60);
			GameObject massage = Make ("TongMassageCollider", handtray.transform, 0, 120);
			handtray.Add<HS_Handtray> (h => {
				h.tween = handtray.Tween<TweenPosition> (new Vector3 (-1100, -200, 0), new Vector3 (-800, -200, 0));
				h.heart = heart.GetComponent<Image> ();
				h.skeleton = skeleton;
				h.SkeletonBackCollider = Spot ("SkeletonCut", chest, 500, 250).GetComponent<BoxCollider2D> ();
				h.SkeletonBackCollider.enabled = false;
			});

			var tongs = Tool<HS_Tongs> (tray, "tongs");
			Pic ("tong_inpos", Moving (tongs).transform, 0, 0, true, false).Pulse ();
			tongs.bad_heart = heart;
			tongs.TongMassgeHeartCollider = massage.Box (40, 40, false);
			tongs.tong_hint = Hint ("tong_hint");
			Spot ("TongCollider", chest, 300, 250);

			// The heart-lung machine slides in from the right; pipes "1".."4" wait hidden on it (pipes[n] is named n + 1:
			// a landed pipe brings pipes[its name], and "4" is the last).
			GameObject machineGo = Pic ("HeartMachine", canvas, 1100, 100);
			var machine = machineGo.Add<HS_HeartMachine> ();
			machine.tween = machineGo.Tween<TweenPosition> (new Vector3 (1100, 100, 0), new Vector3 (600, 100, 0));
			machine.machine_img = Pic ("machine_beat", machineGo.transform, 0, 0, true, false).GetComponent<Image> ();
			machine.pipe_hints = Hints ("pipe_hint", 4);
			machine.pipes = new GameObject[4];
			for (int n = 0; n < 4; n++) {
				GameObject pipe = Pic ((n + 1).ToString (), machineGo.transform, 300, 0, true, false);
				pipe.tag = "MoveToolTag";
				pipe.Pulse ();
				pipe.Box (40, 40);
				Pic ("pipe_click_hint", pipe.transform, 0, 0, false);
				pipe.Add<HS_HeartMachine> (m => { m.pipes = machine.pipes; m.machine_img = machine.machine_img; });
				pipe.On ("BeginDrag", machine.PipeBeginDrag).On ("Drag", () => machine.PipeDrag (pipe)).On ("Click", () => machine.PipeClick (pipe));
				machine.pipes [n] = pipe;
			}
			machine.pipe_clikhints = machine.pipes.Select (p => p.transform.GetChild (0).gameObject).ToArray ();
			Row ("pipe_socket", Make ("PipeSockets", chest).transform, 4, 100, -250, "PippeColliderTag");
			Make ("Pipes", canvas).Add<HS_Pipes> ();

			var scissor = Tool<HS_Scissor> (tray, "scissor");
			scissor.scissor1 = Pic ("scissor1", Moving (scissor).transform);
			scissor.scissor2 = Pic ("scissor2", Moving (scissor).transform);
			scissor.heartParent = heart;
			scissor.scissor_hints = Hints ("scissor_hint", 4);
			Row ("vein", Make ("ScissorVeins", chest).transform, 4, 100, 350, "ScissorColliderTag", "image");

			// The wound needle's HS_Sew comes first: it is the one HS_SewCollision and HS_PopupManager turn to 1.
			GameObject[] veinHints = Hints ("vein_hint", 4), cutHints = Hints ("cut_hint", 7);
			HS_Sew stitches = Sew (tray, "stitchsew", heart, veinHints, cutHints), veinSew = Sew (tray, "sew", heart, veinHints, cutHints);
			Row ("sew_vein", Make ("SewVeins", chest).transform, 4, -400, 350, "SewVeinColliderTag", "object");
			Row ("sew_cut", Make ("SewCuts", chest).transform, 7, -300, -150, "SewCutColliderTag", "object");

			var medicine = Tool<HS_Medicine> (tray, "medicine", true, false);
			Make ("medicine_drops", Moving (medicine).transform).Particles ();
			medicine.cap = Pic ("cap", medicine.transform, 15, 100, true, false);
			medicine.medicine = Pic ("medicine", chest, 100, 200).GetComponent<Image> ();
			medicine.medicine_hint = Hint ("medicine_hint");
			medicine.bandage_collider = Make ("BandageColliders", chest, active: false);
			Spot ("MedicineCollider", chest, 100, 250, done: "image");

			// Wounds stand in a column left of the body, so a bandage going home never crosses another one.
			var bandage = Tool<HS_Bandage> (tray, "bandage");
			bandage.bandage_hints = Enumerable.Range (0, 7).Select (i => {
				GameObject wound = Spot ("wound" + i, medicine.bandage_collider.transform, -600, 250 - 100 * i, "BandageColliderTag");
				Fill (wound);
				return wound.transform.GetChild (0).gameObject;
			}).ToArray ();

			GameObject slow = Pic ("SlowDown", canvas);
			slow.Add<SP_Slowdown> ();
			Pic ("slowdown_text", slow.transform).transform.localScale = Vector3.zero;

			GameObject timerGo = Make ("Timer", Make ("TimerBar", canvas, 0, 300).transform, 0, 200);
			Fill (Pic ("timer_fill", timerGo.transform)).fillAmount = 1;
			Make ("timer_text", timerGo.transform).Label ("");
			var timer = timerGo.Add<GpTimer> ();
			timer.GameOverPanel = Pic ("GameOverPanel", canvas);
			timer.GameOverPanel.transform.localScale = Vector3.zero;
			Pic ("WatchVideo", timer.GameOverPanel.transform, -100).Btn (timer.RewardedAd);
			Pic ("Cancel", timer.GameOverPanel.transform, 100).Btn (timer.ClickCancel);
			GameObject over = Pic ("GameOver", canvas);
			var gameover = over.Add<Gameover> ();
			Pic ("gameover_text", over.transform).transform.localScale = Vector3.zero;
			gameover.home = Pic ("Home", over.transform, 0, -100, false);
			gameover.home.Btn (gameover.HomeClick);

			manager.FinishParticles = Make ("FinishParticles", canvas).Particles ();
			manager.ToolEnableParticle = Make ("ToolEnableParticle", canvas).Particles ();
			manager.well_done = Pic ("WellDone", canvas);
			manager.well_done.transform.localScale = Vector3.zero;
			manager.stars = Pic ("Stars", manager.well_done.transform, 0, 100, false);
			Button done = null;
			done = Pic ("Done", manager.well_done.transform, 0, -100).Btn (() => manager.DoneClick (done));
			manager.gift = Pic ("Gift", Make ("Reward", canvas).transform, 0, 0, false);
			manager.gift.transform.localScale = Vector3.zero;
			manager.gift.Pulse ();
			manager.gift.Btn (manager.gift.Add<RewardPopUp> ().GiftClick);
			Pic ("gift_box", manager.gift.transform);
			Make ("gift_animation", manager.gift.transform).Add<Animation> ();
			GameObject rewardText = Pic ("reward_text", manager.gift.transform);
			rewardText.Tween<TweenScale> (Vector3.zero, Vector3.one);
			rewardText.Tween<TweenPosition> (Vector3.zero, new Vector3 (0, 100, 0));

			var popups = Make ("PopupManager", canvas).Add<HS_PopupManager> ();
			popups.heartblock_popup = OperationPopups.HeartBlock (canvas);
			popups.heartAorta_popup = OperationPopups.Valve (canvas);
			GameObject[] repair = OperationPopups.Repair (canvas);
			popups.heartrepair_1 = repair [0];
			popups.heartrepair_2 = repair [1];
			popups.heartrepair_3 = repair [2];

			manager.tools = new MonoBehaviour[] { injection, marker, knife, tissue, strecher, jhilri, jhilri, clips, tongs, jhilri, jhilri,
				stitches, medicine, bandage, pliers, scissor, veinSew }.Select (t => t.transform.parent.gameObject).ToArray ();
			Common (canvas);
		}

		/// <summary>A tray tool: its slot in the tray (110 apart, so no tool's place meets another's off-screen place 500
		/// to its right), the tool off to the right in it (idle pulse, collider, tray image) and its moving child 0; the
		/// tool's drag handlers are wired.</summary>
		static T Tool<T> (Transform tray, string name, bool movingActive = false, bool movingShown = true) where T : MonoBehaviour
		{
			GameObject tool = Pic ("tray_" + name, Make ("slot_" + name, tray, -715 + 110 * tray.childCount).transform, 500);
			tool.Pulse ();
			tool.Box (40, 40);
			Pic ("moving_" + name, tool.transform, 0, 0, movingActive, movingShown);
			T script = tool.Add<T> ();
			tool.Drags (script);
			return script;
		}

		static GameObject Moving (MonoBehaviour tool)
		{
			return tool.transform.GetChild (0).gameObject;
		}

		/// <summary>A needle tray: the tray drags its needle, and once stitching the needle follows the pointer itself.</summary>
		static HS_Sew Sew (Transform tray, string name, GameObject heart, GameObject[] veinHints, GameObject[] cutHints)
		{
			var sew = Tool<HS_Sew> (tray, name);
			GameObject needle = Moving (sew);
			needle.Box (40, 40);
			var stitch = needle.Add<HS_SewCollision> (c => c.heart = heart);
			sew.gameObject.On ("Drag", () => { sew.Drag (); stitch.Drag (); });
			sew.vein_hints = veinHints;
			sew.cut_hints = cutHints;
			return sew;
		}

		static GameObject Pic (string name, Transform parent, float x = 0, float y = 0, bool active = true, bool shown = true)
		{
			GameObject go = Make (name, parent, x, y, active);
			go.Img (shown);
			return go;
		}

		static Image Fill (GameObject go)
		{
			Image img = go.GetComponent<Image> () ?? go.Img ();
			img.fillAmount = 0;
			return img;
		}

		static Image Sized (GameObject go, float width)
		{
			((RectTransform)go.transform).sizeDelta = new Vector2 (width, 200);
			return go.GetComponent<Image> ();
		}

		static GameObject Hint (string name)
		{
			return Pic (name, hints, 0, 0, false);
		}

		static GameObject[] Hints (string name, int count)
		{
			return Enumerable.Range (0, count).Select (i => Hint (name + i)).ToArray ();
		}

		/// <summary>A target collider with its marks: child 0 the hint, or (done) child 0 the finished look (an image
		/// shown later, or an object activated later) and child 1 the hint.</summary>
		static GameObject Spot (string name, Transform parent, float x, float y, string tag = "Untagged", string done = null)
		{
			GameObject go = Make (name, parent, x, y);
			go.tag = tag;
			go.Box (40, 40);
			if (done != null)
				Pic (name + "_done", go.transform, 0, 0, done == "image", done == "object");
			Pic (name + "_hint", go.transform);
			return go;
		}

		/// <summary>A row of targets 100 apart; returns their hints.</summary>
		static GameObject[] Row (string name, Transform parent, int count, float x, float y, string tag, string done = null)
		{
			return Enumerable.Range (0, count).Select (i => Spot (name + i, parent, x + 100 * i, y, tag, done).transform.GetChild (done == null ? 0 : 1).gameObject).ToArray ();
		}
	}
}

// The host's part: the three operation popups of "5_HeartTransplant" that HS_PopupManager opens.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Play.Layout;

namespace Play
{
	/// <summary>
	/// Builds the operation popups' object trees under a given canvas and wires each script's
	/// fields to the objects it needs. HeartBlock and Valve return one root each, and Repair
	/// returns three. The private helpers below factor out the shapes the repair tools repeat: the
	/// tool, its slot fields, the squeeze images, the target spot, its particle, the sprite triple
	/// and the event wiring.
	/// </summary>
	public static class OperationPopups
	{
		/// <summary>Level 2's heart-block popup (HB_*), inactive until HS_PopupManager opens it.</summary>
		public static GameObject HeartBlock (Transform canvas)
		{
			// The root is made inactive, so nothing under it shows until it is activated, and
			// every later object hangs somewhere beneath it.
			GameObject popup = Make ("HeartBlockPopup", canvas, active: false);
			popup.Img ();
			popup.Add<HB_PopupInfo> ();
			GameObject heart = Make ("BlockedHeart", popup);
			heart.Img ();
			Make ("TapHand", heart, -40, 80).Img ();
			// The blocked artery the player taps is its own hint: the tap hides it, so it takes one tap.
			GameObject blocked = Make ("BlockedArtery", heart, -80, 120);
			blocked.Img ();
			// The close-up of the two arteries waits above the screen until the tap slides it in.
			GameObject zoom = Make ("ArteryZoom", popup, 0, 1000);
			zoom.Img ();
			var hints = new GameObject [2];
			// The loop index picks the side: i = 0 places Artery1 at x -150 and i = 1 places
			// Artery2 at x 150, both at y 100 inside the zoom.
			for (int i = 0; i < 2; i++) {
				GameObject artery = Make ("Artery" + (i + 1), zoom, i == 0 ? -150 : 150, 100);
				artery.tag = "DropperColliderTag";
				artery.Img ();
				artery.Box (80, 80);
				// Each artery's Hint goes into hints[i], so HB_Dropper's dropper_hints index i
				// belongs to artery i. The array must be filled here, before the dropper is built.
				hints [i] = Make ("Hint", artery, active: false);
				hints [i].Img ();
			}
			GameObject tray = Make ("DropperTray", zoom, 0, -350);
			tray.Img ();
			// HB_Manager slides the dropper in from x 600, where ToolBack sends it at the end.
			GameObject dropper = Tool ("Dropper", tray, 600);
			var hb = dropper.Add<HB_Dropper> (d => d.dropper_hints = hints);
			// The drag events go to the same HB_Dropper instance that receives the moving image's
			// press events below, so drag and press work on one component.
			dropper.Drags (hb);
			// The dropper seated on an artery is pressed where it shows, on its moving image.
			GameObject moving = Make ("MovingDropper", dropper, active: false);
			moving.Img ();
			moving.On ("PointerDown", hb.DropperPress).On ("PointerUp", hb.DropperUnpress);
			Make ("DropperPressed", moving).Img (false);
			// The drop starts at scale zero, at (-54, -74) under the moving image, so it stays
			// invisible until something scales it up.
			Make ("Drop", moving, -54, -74).Img ().transform.localScale = Vector3.zero;
			popup.Add<HB_Manager> (m => {
				// The manager's only tool is the tray, not the dropper, so whatever HB_Manager
				// acts on is the tray with the dropper inside it.
				m.tools = new [] { tray };
				m.ToolEnableParticle = Make ("ToolEnableParticle", popup).Particles ();
				m.FinishParticles = Make ("FinishParticles", popup).Particles ();
			});
			// HB_Artery gets one popup and one hint, so index 0 in both arrays is the zoom and the
			// blocked artery that TapArtery(0) refers to.
			var tap = heart.Add<HB_Artery> (a => { a.popups = new [] { zoom }; a.hints = new [] { blocked }; });
			// The lambda captures tap, so the button only works once the HB_Artery component above
			// exists.
			blocked.Btn (() => tap.TapArtery (0));
			return popup;
		}

		/// <summary>Level 3's valve popup (VALVE_*), inactive until opened.</summary>
		public static GameObject Valve (Transform canvas)
		{
			GameObject popup = Make ("ValvePopup", canvas, active: false);
			popup.Img ();
			// The damaged valve has a 160 by 160 box at (0, 100), and a smaller 60 by 60
			// tweezerCollider sits at its centre.
			GameObject valve = Make ("damagedValve", popup, 0, 100);
			valve.Img ();
			valve.Box (160, 160);
			Make ("tweezerCollider", valve).Box (60, 60);
			// The clips sit 60 left and 60 right of the valve. The same array goes to VALVE_Clip
			// and VALVE_Patti, so both scripts act on these two objects.
			GameObject[] clips = { Make ("clip1", valve, -60, 0), Make ("clip2", valve, 60, 0) };
			foreach (GameObject clip in clips)
				clip.Img (false);
			// The empty valve is placed at the damaged valve's spot, (0, 100), and is handed to
			// both the tweezer and the patti scripts.
			GameObject empty = Make ("emptyValve", popup, 0, 100);
			empty.Img (false);
			GameObject hint = Make ("ValveHint", popup, 0, 100, false);
			hint.Img ();
			var stitchHints = new GameObject [5];
			for (int i = 0; i < 5; i++) {
				// For i = 0 to 4, x = -240 + 120·i gives -240, -120, 0, 120 and 240, all at y 250.
				// Each stitch's Hint lands in stitchHints in that order for VALVE_Stitch.
				GameObject stitch = Make ("stitch" + (i + 1), popup, -240 + 120 * i, 250);
				stitch.Img (false);
				stitch.Box (40, 40);
				stitchHints [i] = Make ("Hint", stitch, active: false);
				stitchHints [i].Img ();
			}
			// The side tray slides in from the right when the tweezer holds the valve.
			GameObject side = Make ("sideTray", popup, 700, 100);
			side.Img ();
			side.Box (150, 150);
			// The tween starts at the tray's build position, (700, 100), and ends at (380, 100) in
			// 0.4 s, so it begins where the tray was placed.
			side.Tween<TweenPosition> (new Vector3 (700, 100, 0), new Vector3 (380, 100, 0), 0.4f);
			Make ("Hint", side).Img ();

			// Every tool waits right of its tray until VALVE_Tools slides it to x 0, where it also rests.
			GameObject tray = Make ("ToolTray", popup, 0, -350);
			GameObject spray = Tool ("bottomSpray", tray, 500);
			GameObject movingSpray = Make ("movingSpray", spray, active: false);
			movingSpray.Img ();
			Make ("sprayParticle", movingSpray).Particles ();
			// movingSprayLoc is a Resources path string, not an object reference.
			spray.Drags (spray.Add<VALVE_Spray> (s => s.movingSprayLoc = "Valve/spray"));
			GameObject clipTool = Tool ("bottomClip", tray, 500);
			clipTool.Drags (clipTool.Add<VALVE_Clip> (c => c.attachedClips = clips));
			GameObject scissor = Tool ("bottomScissor", tray, 500);
			GameObject blades = Make ("movingScissor", scissor, active: false);
			blades.Img ();
			for (int i = 0; i < 2; i++) {
				GameObject blade = Make ("blade" + (i + 1), blades);
				blade.Img ();
				// Blade 1 swings to +15° and blade 2 to -15°, each ping-ponging from 0 in 0.15 s,
				// so the two move in opposite directions.
				blade.Tween<TweenRotation> (Vector3.zero, new Vector3 (0, 0, i == 0 ? 15 : -15), 0.15f, UITweener.Style.PingPong);
			}
			scissor.Drags (scissor.Add<VALVE_Scissor> ());
			GameObject tweezer = Tool ("bottomTweezer", tray, 500);
			tweezer.Drags (tweezer.Add<VALVE_Tweezer> (t => { t.tweezerLoc = "Valve/tweezerWithValve"; t.sideTray = side; t.emptyValve = empty; }));
			GameObject patti = Tool ("bottomNewPipe", tray, 500);
			GameObject movingPatti = Make ("movingNewPipe", patti, active: false);
			movingPatti.Img ();
			movingPatti.Box (50, 50);
			patti.Drags (patti.Add<VALVE_Patti> (p => { p.emptyValve = empty; p.attachedClips = clips; }));
			GameObject needle = Tool ("needle", tray, 500);
			// The needle ping-pongs between 0° and 30° every 0.15 s while it waits in the tray.
			needle.Tween<TweenRotation> (Vector3.zero, new Vector3 (0, 0, 30), 0.15f, UITweener.Style.PingPong);
			GameObject thread = Make ("thread", needle);
			thread.Img ();
			thread.Pulse ();
			needle.Drags (needle.Add<VALVE_Stitch> (s => s.stitchHints = stitchHints));
			// The dropper tray sits inside the tool tray, and the dropper waits 500 to its right
			// like the other tools.
			GameObject dropperTray = Make ("dropperTray", tray);
			dropperTray.Img ();
			dropperTray.Pulse ();
			GameObject dropper = Tool ("dropper", dropperTray, 500);
			GameObject drop = Make ("drop", dropper);
			drop.Img (false);
			// The drop moves from the dropper's origin to 80 below it in 0.6 s.
			drop.Tween<TweenPosition> (Vector3.zero, new Vector3 (0, -80, 0), 0.6f);
			// The two paths name the tray's empty and filled images.
			var vd = dropper.Add<VALVE_Dropper> (d => { d.dropperTrayImgLoc1 = "Valve/dropperTrayEmpty"; d.dropperTrayImgLoc2 = "Valve/dropperTray"; });
			// Besides the drag handlers, PointerDown passes the dropper object itself to
			// VALVE_Dropper.PointerDown.
			dropper.Drags (vd).On ("PointerDown", () => vd.PointerDown (dropper));

			GameObject gauze = Make ("gauze", popup, -420, -150);
			gauze.tag = "Move";
			gauze.Img ();
			// returnPosition is read when the setter runs, after Make has placed the gauze at
			// (-420, -150). That build position becomes where the gauze returns.
			gauze.Drags (gauze.Add<VALVE_TouchTools1> (t => { t.GameManager = popup; t.returnPosition = gauze.transform.localPosition; }));
			GameObject sponge = Make ("sponge", popup, 420, -150);
			sponge.tag = "Move";
			sponge.Img ();
			Make ("spongeMoving", sponge).Img (false);
			// The sponge mirrors the gauze at (420, -150). Both take the popup root as GameManager
			// and are left out of the manager's tool list.
			sponge.Drags (sponge.Add<VALVE_TouchTools2> (t => { t.GameManager = popup; t.returnPosition = sponge.transform.localPosition; }));
			popup.Add<VALVE_Tools> (m => {
				// Seven tools in this order; the gauze and the sponge are not among them.
				m.tools = new [] { spray, clipTool, scissor, tweezer, patti, needle, dropper };
				m.hints = new [] { hint };
				m.FinishParticles = Make ("FinishParticles", popup).Particles ();
				m.ToolEnableParticle = Make ("ToolEnableParticle", popup).Particles ();
			});
			return popup;
		}

		/// <summary>Level 4's repair popups (HER_*): three parts, inactive until opened.</summary>
		public static GameObject[] Repair (Transform canvas)
		{
			// Part 1 the heart and its spots, part 2 the machines and the step manager, part 3 the tools.
			GameObject heart = Make ("HeartRepair1", canvas, active: false);
			GameObject machines = Make ("HeartRepair2", canvas, active: false);
			GameObject tools = Make ("HeartRepair3", canvas, active: false);
			heart.Img ();
			GameObject heartImage = Make ("RepairHeart", heart, 0, 100);
			heartImage.Img ();
			GameObject flash = Make ("ShockFlash", heart, 0, 100);
			flash.Img (false);
			GameObject pipeMachine = Make ("PipeMachine", machines, -420, -250);
			pipeMachine.Img ();
			GameObject weightMachine = Make ("WeightMachine", machines, 420, -250);
			weightMachine.Img (false);
			// The sub-manager is created first so each pipe's setter can reference it. Its own
			// fields are filled at the end, once every object they point to exists.
			HER_SubManager manager = machines.Add<HER_SubManager> ();

			GameObject wallHints = Make ("WallHints", heart, active: false);
			GameObject removeHints = Make ("RemovePipeHints", heart, active: false);
			GameObject pipeTray = Make ("PipeTray", tools, 0, -450);
			GameObject pipeParticle = Make ("PipeParticle", heart, active: false);
			pipeParticle.Particles ();
			var pipes = new HER_WallPipe [4];
			for (int i = 0; i < 4; i++) {
				// For i = 0 to 3, x is -300, -100, 100 and 300. The wall (y 420), its remove hint
				// (x - 17, y 520) and the pipe in the tray all share that column.
				float x = -300 + 200 * i;
				var wall = Spot ("Wall" + (i + 1), heart, wallHints, x, 420, "_HeartWall");
				wall.go.Add<HER_PipeWall> (w => w.hint = wall.hint);
				Make ("RemoveHint" + (i + 1), removeHints, x - 17, 520).Img ();
				GameObject pipe = Tool ("Pipe" + (i + 1), pipeTray, x);
				// The hand that bobs by the pipe whose turn it is; the first pipe's turn comes with it.
				TweenPosition hand = Make ("Hand", pipe, 0, 60).Tween<TweenPosition> (new Vector3 (0, 60, 0), new Vector3 (0, 90, 0), 0.5f, UITweener.Style.PingPong);
				hand.gameObject.Img ();
				pipes [i] = pipe.Add<HER_WallPipe> (p => {
					p.stationaryParent = pipeTray;
					p.stationartyPos = pipe.transform.localPosition;
					p.hintParent = wallHints;
					p._tweenPos = hand;
					p.finishParticle = pipeParticle;
					p._manager = manager;
					// GetChild(i) finds this pipe's own remove hint because RemoveHint(i+1) was
					// added as child i of removeHints earlier in this same iteration.
					p.hintForRemovePipe = removeHints.transform.GetChild (i).gameObject;
				});
				Handle (pipe, pipes [i]);
			}
			// This second pass is needed because pipes[i + 1] does not exist yet during the first
			// loop. Pipes 0 to 2 point to the next pipe, and pipe 3 points to the machines root.
			for (int i = 0; i < 4; i++)
				pipes [i].nextTool = i < 3 ? pipes [i + 1].gameObject : machines;
			// Only the first pipe starts movable, with its hand and scale tweens running. It is
			// then hidden, and the sub-manager holds it as pipe1.
			pipes [0].canMove = true;
			pipes [0]._tweenPos.enabled = pipes [0].GetComponent<TweenScale> ().enabled = true;
			pipes [0].gameObject.SetActive (false);

			GameObject laserSlot = Make ("LaserSlot", tools, 0, -450, false);
			// Kit reads child 0 as the rest image and child 1 as the moving image. That holds only
			// while Tool adds Rest, then Moving, before anything else is parented to the tool; the
			// beam becomes child 2.
			GameObject laser = Tool ("Laser", laserSlot, 0, true);
			GameObject beam = Make ("LaserBeam", laser, 0, 40);
			GameObject fatHints = Make ("FatHints", heart, active: false);
			for (int i = 0; i < 3; i++) {
				// Fat spots sit at x -200, 0 and 200 at y 250. The injury and dirt rows below
				// reuse these columns at y 100 and y -50.
				var fat = Spot ("Fat" + (i + 1), heart, fatHints, -200 + 200 * i, 250, "_HeartFat");
				fat.go.Add<HER_HeartFat> (f => { f.hint = fat.hint; f.particle = Puff (fat.go); f._boxCollider2D = fat.box; f.imgOfThis = fat.img; });
			}
			Handle (laser, laser.Add<HER_Laser> (l => {
				Kit (laser, laserSlot, fatHints, machines, out l.stationaryParent, out l.stationaryGO, out l.moveableGO, out l.hintParent, out l.manager);
				l.canMove = true;
				// The laser-on image is the beam's Image component.
				l.imgLaserOn = beam.Img (false);
			}));

			GameObject injectionSlot = Make ("InjectionSlot", tools, 0, -450, false);
			// The injured spots compare the tool's name.
			GameObject injection = Tool ("InjectionTool", injectionSlot, 0, true);
			// Child 1 is the injection tool's moving image, so the handle and the syrum show only
			// while the tool is carried.
			GameObject handle = Make ("Handle", injection.transform.GetChild (1), 0, 40);
			handle.Img ();
			GameObject syrum = Make ("Syrum", injection.transform.GetChild (1));
			// The syrum starts with an empty fill.
			syrum.Img ().fillAmount = 0;
			GameObject injuryHints = Make ("InjuryHints", heart, active: false);
			for (int i = 0; i < 3; i++) {
				var injury = Spot ("Injury" + (i + 1), heart, injuryHints, -200 + 200 * i, 100, "_InjectionInjury");
				injury.go.Add<HER_InjectionInjury> (j => { j.hint = injury.hint; j.particle = Puff (injury.go); j._boxCollider2D = injury.box; });
			}
			Handle (injection, injection.Add<HER_InjectionToolDrag> (t => {
				// The hint parent lands in this script's hint field, not in a hintParent field.
				Kit (injection, injectionSlot, injuryHints, machines, out t.stationaryParent, out t.stationaryGO, out t.moveableGO, out t.hint, out t.manager);
				t.injectionHandle = handle;
				t.syrumGO = syrum;
			}));

			GameObject gelSlot = Make ("GelSlot", tools, 0, -450, false);
			GameObject gel = Tool ("GelTube", gelSlot, 0, true);
			GameObject dirtHints = Make ("DirtHints", heart, active: false);
			for (int i = 0; i < 3; i++) {
				var dirt = Spot ("Dirt" + (i + 1), heart, dirtHints, -200 + 200 * i, -50, "_TubeDirt");
				GameObject paste = Make ("Paste", dirt.go, active: false);
				// Each dirt spot gets its own hidden Paste child, whose Image becomes imgOfPaste.
				dirt.go.Add<HER_TubeInjury> (d => { d.hint = dirt.hint; d.particle = Puff (dirt.go); d._boxCollider2D = dirt.box; d.imgOfThis = dirt.img; d.imgOfPaste = paste.Img (); });
			}
			Handle (gel, gel.Add<HER_GelTube> (g => {
				Kit (gel, gelSlot, dirtHints, machines, out g.stationaryParent, out g.stationaryGO, out g.moveableGO, out g.hintParent, out g.manager);
				g.canMove = true;
				// The simple and pressed looks go inside the moving image that Kit just assigned,
				// so Kit must run first.
				Squeeze (g.moveableGO, out g.simpleMoveable, out g.pressedMoveable);
			}));

			GameObject spraySlot = Make ("SpraySlot", tools, 0, -450, false);
			GameObject spray = Tool ("SprayTool", spraySlot, 0, true);
			GameObject sprayHints = Make ("SprayHints", heart, active: false);
			for (int i = 0; i < 2; i++) {
				// The tool snaps to local (220, 340) over "spray1" and mirrored over "spray2".
				var dirt = Spot ("spray" + (i + 1), heart, sprayHints, i == 0 ? 220 : -220, -180, "_SprayDirt");
				dirt.go.Add<HER_SprayDirt> (d => { d.hint = dirt.hint; d.particle = Puff (dirt.go); d._boxCollider2D = dirt.box; d.imgOfThis = dirt.img; });
			}
			Handle (spray, spray.Add<HER_SprayTool> (s => {
				Kit (spray, spraySlot, sprayHints, machines, out s.stationaryParent, out s.stationaryGO, out s.moveableGO, out s.hintParent, out s.manager);
				s.canMove = true;
				Squeeze (s.moveableGO, out s.simpleMoveable, out s.pressedMoveable);
				// The spray's particle is a child of the spray tool itself, not of a target spot.
				s.particle = Puff (spray);
			}));

			GameObject shockSlot = Make ("ShockSlot", tools, 0, -450, false);
			GameObject shockHints = Make ("ShockHints", heart, active: false);
			var paddles = new GameObject [2];
			for (int i = 0; i < 2; i++) {
				// side is both the target's name and the paddle's colliderName, so each paddle is
				// paired with its own side's target.
				string side = i == 0 ? "ShockLeft" : "ShockRight";
				var target = Spot (side, heart, shockHints, i == 0 ? -380 : 380, 100, "Untagged");
				target.go.Add<HER_ShockCollider> (c => { c.hint = target.hint; c.particle = Puff (target.go); c._boxCollider2D = target.box; });
				// The left paddle sits at x -100 and the right at x 100 in the shock slot. Its
				// target is at x -380 or 380.
				GameObject paddle = paddles [i] = Tool ("Paddle" + (i == 0 ? "Left" : "Right"), shockSlot, i == 0 ? -100 : 100);
				Handle (paddle, paddle.Add<HER_ElectricShock> (e => {
					e.stationaryParent = shockSlot;
					e.stationartyPos = paddle.transform.localPosition;
					e.canMove = true;
					e.hintParent = shockHints;
					e.colliderName = side;
					// The world-space offset from the slot to the target is computed here, at
					// build time, from the positions just set.
					e.collidedPos = target.go.transform.position - shockSlot.transform.position;
					e.manager = machines;
				}));
			}

			// The sprite triples load suffixes 1 to 3, and the manager is given the slots rather
			// than the tools inside them.
			manager.imgOfPipeMachine = pipeMachine.GetComponent<Image> ();
			manager.spritePipeMachine1 = Resources.Load<Sprite> ("Repair/pipeMachine1");
			manager.spritePipeMachine2 = Resources.Load<Sprite> ("Repair/pipeMachine2");
			manager.pipe1 = pipes [0].gameObject;
			manager.imgOfWeightMachine = weightMachine.GetComponent<Image> ();
			manager.spriteWeightMachine1 = Resources.Load<Sprite> ("Repair/weightMachine1");
			manager.spriteWeightMachine2 = Resources.Load<Sprite> ("Repair/weightMachine2");
			manager.imgHeart = heartImage.GetComponent<Image> ();
			manager.hearts = Sprites ("Repair/heart");
			manager.laserTool = laserSlot;
			manager.injectionTool = injectionSlot;
			manager.gelTubeTool = gelSlot;
			manager.sprayTool = spraySlot;
			manager.electricShock = shockSlot;
			manager.imgOfElectricShock = flash.GetComponent<Image> ();
			manager.shockSprites = Sprites ("Repair/shock");
			manager.electricTool = paddles;
			manager.pipeRemoveHintParent = removeHints;
			// The roots are returned in build order: heart, machines, tools.
			return new [] { heart, machines, tools };
		}

		/// <summary>A tool at rest in its tray: image, idle pulse, collider; with a rest and a moving image when it shows one while carried.</summary>
		static GameObject Tool (string name, GameObject tray, float x, bool kit = false)
		{
			// Each tool is placed at x within its tray, at y 0.
			GameObject tool = Make (name, tray, x, 0);
			tool.Img ();
			tool.Pulse ();
			tool.Box (50, 50);
			// Kit tools get Rest as child 0 and an inactive Moving as child 1, which is the order
			// Kit relies on.
			if (kit) {
				Make (name + "Rest", tool).Img ();
				Make (name + "Moving", tool, active: false).Img ();
			}
			return tool;
		}

		/// <summary>The fields the repair tools share: the slot they rest in, their rest and moving images, the hints shown while carried, the manager told when done.</summary>
		static void Kit (GameObject tool, GameObject slot, GameObject hints, GameObject manager, out GameObject stationaryParent, out GameObject stationaryGO, out GameObject moveableGO, out GameObject hintParent, out GameObject managerGO)
		{
			stationaryParent = slot;
			// The children are found by index, not by name.
			stationaryGO = tool.transform.GetChild (0).gameObject;
			moveableGO = tool.transform.GetChild (1).gameObject;
			hintParent = hints;
			managerGO = manager;
		}

		/// <summary>The plain and the pressed look of a squeezed tool, inside its moving image.</summary>
		static void Squeeze (GameObject moving, out GameObject simple, out GameObject pressed)
		{
			// The plain look starts active and the pressed look starts hidden.
			simple = Make ("Simple", moving);
			simple.Img ();
			pressed = Make ("Pressed", moving, active: false);
			pressed.Img ();
		}

		/// <summary>A target spot of the repair: tagged, its image and collider, and its hint in the tool's hint group.</summary>
		static (GameObject go, GameObject hint, BoxCollider2D box, Image img) Spot (string name, GameObject heart, GameObject hints, float x, float y, string tag)
		{
			GameObject spot = Make (name, heart, x, y);
			spot.tag = tag;
			// The hint takes the spot's coordinates inside the hint group, which is itself placed
			// under the heart.
			GameObject hint = Make (name + "Hint", hints, x, y);
			hint.Img ();
			// The tuple's parts are evaluated left to right, so the box is added before the image.
			return (spot, hint, spot.Box (80, 80), spot.Img ());
		}

		static GameObject Puff (GameObject spot)
		{
			// The particle starts inactive under its spot; the spot's script activates it.
			GameObject particle = Make ("Particle", spot, active: false);
			particle.Particles ();
			return particle;
		}

		static Sprite[] Sprites (string path)
		{
			// The number is appended to the path string, so "Repair/heart" yields Repair/heart1,
			// Repair/heart2 and Repair/heart3.
			return new [] { Resources.Load<Sprite> (path + 1), Resources.Load<Sprite> (path + 2), Resources.Load<Sprite> (path + 3) };
		}

		/// <summary>The repair tools' handlers: ObjectPointerDown, ObjectPointerUp and the drags of that prefix.</summary>
		static void Handle (GameObject go, MonoBehaviour script)
		{
			// The gel tube and the spray have no begin-drag handler: they follow the pointer from PointerDown on.
			go.On ("BeginDrag", () => { }).Drags (script, "Object");
			foreach (string evt in new [] { "PointerDown", "PointerUp" }) {
				// GetMethod finds a public parameterless method named ObjectPointerDown or
				// ObjectPointerUp on the script's runtime type.
				MethodInfo m = script.GetType ().GetMethod ("Object" + evt, Type.EmptyTypes);
				// m is declared inside the loop, so each lambda captures its own method.
				go.On (evt, () => m.Invoke (script, null));
			}
		}
	}
}

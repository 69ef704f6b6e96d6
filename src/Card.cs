/*
 * Implements a game card in a Unity UI hand that fills its labels and icons from its fields on
 * Start, is dragged onto a monster to be played, and can fly to a point on screen. Dragging only
 * begins when IsPlayable allows it. Dropping on a valid target costs endurance, runs the bound
 * play callbacks, moves the card to the discard deck, refreshes every condition box and may end
 * the player's turn. Any other drop returns the card to its old slot in the hand. Update redraws
 * the stat labels each frame and moves the card while a move animation is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Card: MonoBehaviour,
				IBeginDragHandler,
			   IDragHandler,
			   IEndDragHandler
  {
	  public string title = "Hand";
	  public Rarity rarity;
	  public string description = "Punch your enemy for 1 damage";
	  public string typeDescription = "Body Part";
	  public int endCost = 2;
	  public bool endsTurn = true;

	  public Action<Card, Monster> onPlayedMonster;
	  public Action<Card> onPlayed;
	  public Action<Card> onDrawn;
	  public Action<Card> onTurnStart;
	  public Func<Card, Monster, int, int> onPlayerDamaged;

	  public Playability playability;

	  public int attack;
	  private bool isDragging = false;

	  public bool isAnimating = false;
	  public Vector3 moveTarget;
	  public Action<Card> onArrive;

	  private int siblingIndex;

	  /// <summary>
	  /// Turns off raycasts and interaction so the card can't be dragged while flying; Update then
	  /// calls DoMoveTo each frame until the card arrives.
	  /// </summary>
	  public void StartMoveAnimation(Vector3 target, Action<Card> onArrive) {

		  GetComponent<CanvasGroup>().blocksRaycasts = false;
		  GetComponent<CanvasGroup>().interactable = false;

		  this.moveTarget = target;
		  this.onArrive = onArrive;
		  this.isAnimating = true;
	  }

	  public void StopMoveAnimation() {
		  isAnimating = false;
		  onArrive = null;

		  GetComponent<CanvasGroup>().blocksRaycasts = true;
		  GetComponent<CanvasGroup>().interactable = true;
	  }

	  private void DoMoveTo() {
		  var pos = transform.position;

		  // Lerp only closes a fraction of the gap each frame, so the card snaps once it is within
		  // 10 units.
		  if (Vector3.Distance(pos, moveTarget) < 10) {
			  transform.position = moveTarget;

			  // onArrive runs before StopMoveAnimation clears it and turns input back on.
			  if(onArrive != null)
				  onArrive(this);

			  StopMoveAnimation();
		  }
		  else {
			  // At 60 fps the factor is about 0.0167 × 4 ≈ 0.067, so each frame covers about 6.7%
			  // of the remaining distance.
			  pos = Vector3.Lerp(pos, moveTarget, Time.deltaTime * 4);
			  transform.position = pos;
		  }
	  }

	  /// <summary>
	  /// Labels set here are set once; only the attack and energy text are refreshed in Update.
	  /// </summary>
	  public void Start()
	  {
		  transform.Find("Title").GetComponent<Text>().text = title;
		  transform.Find("Description").GetComponent<Text>().text = description;
		  var typeObj = transform.Find("Type").GetComponent<Text>();

		  if (endsTurn) //quick action doesn't end turn
			  transform.Find("Quick Action").gameObject.SetActive(false);

		  if (rarity == Rarity.Wound)
			  typeObj.text = "Wound";
		  else
			  typeObj.text = rarity + " " + typeDescription;

		  typeObj.color = Utilities.ColorForRarity(rarity);

		  transform.Find("Card Glow").GetComponent<Image>().color = typeObj.color;

		  // Attack hides the buff icon, Buff hides the attack icon, and any other playability
		  // hides the stat text and both icons.
		  if (playability == Playability.Attack)
			  transform.Find("Stat-Buff").gameObject.SetActive(false);
		  else if (playability == Playability.Buff)
			  transform.Find("Stat-Attack").gameObject.SetActive(false);
		  else {
			  transform.Find("Stat Text").gameObject.SetActive(false);
			  transform.Find("Stat-Buff").gameObject.SetActive(false);
			  transform.Find("Stat-Attack").gameObject.SetActive(false);
		  }
	  }

	  void Update() {
		  transform.Find("Stat Text").GetComponent<Text>().text = CalculatedAttack().ToString();

		  transform.Find("Stat-Energy/Energy Text").GetComponent<Text>().text = endCost.ToString();

		  if(isAnimating)
			  DoMoveTo();
	  }

	  public int CalculatedAttack() {
		  return attack;
	  }

	  public void DealDamage(Monster monster, int dmg, bool melee = true) {
		  Debug.Log("DealDamage to: " + monster.gameObject.name);
		  monster.DamageMonster(dmg, melee);
	  }
	  
	  /// <summary>
	  /// Blocks play while paused, during the monster turn, or when no play callback is bound.
	  /// </summary>
	  public bool IsPlayable() {
		  if (GameManager.instance.IsPaused())
			  return false;

		  if (onPlayed == null && onPlayedMonster == null)
			  return false;

		  if (GameManager.instance.isMonsterTurn)
			  return false;

		  return true;
	  }

	  /// <summary>
	  /// Copies only the callbacks; stats, text and onArrive stay as they are.
	  /// </summary>
	  public void CopyActionsFrom(Card c) {
		  onPlayed = c.onPlayed;
		  onPlayedMonster = c.onPlayedMonster;
		  onDrawn = c.onDrawn;
		  onPlayerDamaged = c.onPlayerDamaged;
		  onTurnStart = c.onTurnStart;
	  }

	  public void OnEndDrag(PointerEventData eventData)
	  {
		  if (isDragging == false)
			  return;

		  isDragging = false;

		  List<RaycastResult> results = new List<RaycastResult>();
		  EventSystem.current.RaycastAll(eventData, results);

		  
		  // The first hit that qualifies plays the card; in that branch onPlayedMonster always
		  // gets a non-null monster.
		  foreach (var res in results) {
			  var monster = res.gameObject.GetComponent<Monster>();

			  if (monster != null || (onPlayedMonster == null && res.gameObject.name == "Monster Container"))
			  { //it's a monster! Or anything if there's no monster version bound

				  transform.SetParent(null);

				  GameManager.instance.LoseEndurance(endCost, true);

				  var isQuickCast = false;

				  // quickCasts is checked before it is decremented, so with endsTurn true and
				  // quickCasts 1 the play is quick, quickCasts drops to 0 and the turn continues.
				  if (!endsTurn || GameManager.instance.quickCasts > 0)
					  isQuickCast = true;

				  if (GameManager.instance.quickCasts > 0)
					  GameManager.instance.quickCasts--;

				  if (onPlayedMonster != null)
					  onPlayedMonster(this, monster);

				  if (onPlayed != null)
					  onPlayed(this);

				  Utilities.PlayerDiscard().GetComponent<Deck>().AddCard(this);

				  foreach (Monster m in GameManager.instance.AllMonsters()) {
					  //trigger monster body part
					  m.transform.GetComponentInChildren<ConditionBox>().UpdateConditions();
				  }
				  
				  GameManager.instance.playerConditionBox.UpdateConditions();

				  if (!isQuickCast)
					  GameManager.instance.EndPlayerTurn();
				  // Returning here keeps a played card from falling through to the return-to-hand
				  // step.
				  return;
			  }

		  }

		  //Return to hand
			  transform.SetParent(Utilities.PlayerHand().transform);
		      transform.SetSiblingIndex(siblingIndex);
	  }

	  public void OnDrag(PointerEventData eventData)
	  {
		  if (isDragging == false)
			  return;

		  transform.position = Input.mousePosition;
	  }

	  public void OnBeginDrag(PointerEventData eventData)
	  {
		  if (!IsPlayable())
			  return;

		  isDragging = true;

		  // The saved index lets a failed drop put the card back in its original hand position.
		  siblingIndex = transform.GetSiblingIndex();

		  transform.SetParent(GameObject.Find("Bounds").transform); //draw above all
	  }

	  public void DestroyCard() {
		  // Destroy takes effect at the end of the frame, so unparenting first takes the card out
		  // of its parent right away.
		  transform.SetParent(null);
		  Destroy(gameObject);
	  }
  }

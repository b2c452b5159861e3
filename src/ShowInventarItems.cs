/*
 * Lays out the player's inventory as a grid of slot objects and lets the player drag slots to
 * reorder or combine them. showInventar rebuilds the grid from the inventory list and keeps two
 * parallel lists: slotpositionen holds each cell's anchored position, and Slots holds the slot
 * assigned to that cell. During a drag, Dragging keeps the slot inside the panel and asks
 * getClosest for the nearest other cell. It then either highlights a combinable pair or starts
 * moveSlot to shift neighbours over. EndDragg waits out any reordering, applies a highlighted
 * combination, writes the slot order back to the inventory and rebuilds the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;


public class ShowInventarItems : MonoBehaviour
{
    private GameController gc;

    private RectTransform thisRect;

    /// <summary>
    /// Slot width in pixels; each slot is width wide and width+20 tall. From 80, increaseW and
    /// decreaseW move it in steps of 5 between 50 and 120.
    /// </summary>
    public int width = 80;
    int offset = 10;
    /// <summary>
    /// Scales Time.deltaTime in moveSlot's Lerp. At 60 fps the factor is 70/60, about 1.17, and
    /// Lerp clamps it to 1, so each easing step lands fully in one frame.
    /// </summary>
    public int speed = 70;

    public Canvas1 canvas1;
 
    public Player playerScript;
    public GameObject Slot;
    public Sprite Taste;
    public Sprite[] Farbstreifen;

    public Text taler;
    public Text Eigenschaften;

    private Inventar inventar;
    /// <summary>
    /// Entry i is grid cell i's anchored position; Slots[i] is the slot currently assigned to that
    /// cell.
    /// </summary>
    public List<Vector2> slotpositionen;
    public List<RectTransform> Slots;

    private bool dragging=false;
    private bool reordering=false;
    /// <summary>
    /// Set by the first fragment merge, so the next merge with ReactsTo 2 produces the finished key
    /// instead.
    /// </summary>
    private bool trinität = false;

    private int x;
    private int y;
    /// <summary>
    /// Index of the slot highlighted as a combination partner, or -1 when none is.
    /// </summary>
    private int lastReactsTo=-1;
    /// <summary>
    /// ReactsTo value of the dragged item, captured in Dragging and read by EndDragg.
    /// </summary>
    private int dragSlotReactsTo;

    private Vector3 initialPos;

    /// <summary>
    /// The slot being dragged. It stays set between drag frames, and moveSlot places it into its
    /// new list entry.
    /// </summary>
    RectTransform rt;


    private void Awake()
    {
        gc = GameController.Instance;
        thisRect = GetComponent<RectTransform>();
        playerScript = gc.playerScript;
        inventar = gc.inventar;

    }
    private void OnEnable()
    {
        showInventar();
    }

    private void OnDisable()
    {
        inventar.tia();
    }

    

    /// <summary>
    /// Destroys the existing children and creates one slot per inventory item in list order, so
    /// right after a rebuild each slot's index equals its inventory index.
    /// </summary>
    public void showInventar()
    {
        slotpositionen.Clear();
        Slots.Clear();


        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);

        }

        taler.text = inventar.Taler.anzahl.ToString() + " Taler";

        int z = 0;
        x = 0;
        y = 0;

        // Horizontal pitch per cell is the slot width plus a 10-pixel gap. Rows are 20 pixels
        // taller to fit the slot's extra height.
        int wo = (width + offset);

        
        if (!inventar) return;
        foreach (InventarItem item in inventar.InventarItems)
        {
            
            GameObject slot = Instantiate(Slot, transform);
            slot.SetActive(true);

            // Wraps to a new row before a slot whose right edge would pass the panel width. With
            // width 80 (pitch 90) and a 400-pixel panel, x=4 gives 450 > 400, so the fifth item
            // starts row 1.
            if ( (x + 1) * wo > thisRect.rect.width)
            {
                y+=1;
                x = 0;
            }

            // Rows go downward, hence the negative y; with width 80, rows are 110 pixels apart.
            slotpositionen.Add(new Vector2(x * wo, -y * (wo + 20)));

            Slots.Add(slot.GetComponent<RectTransform>());

            Slots[z].anchoredPosition = slotpositionen[z];
            Slots[z].sizeDelta = new Vector2(width, width + 20);

           
            Slots s = slot.GetComponent<Slots>();
            s.setItem(item, this);
            s.canvas1 = canvas1;
            s.index = z;
            s.inventar = inventar;

            slot.name = item.Name;
            // The colour strip sprite is picked at random, so it changes each time the grid is
            // rebuilt.
            slot.transform.GetChild(2).GetComponent<Image>().sprite = Farbstreifen[Random.Range(0,Farbstreifen.Length)] ;
            foreach(hotkey hk in playerScript.hotkeys)
            {
                // Hotkey item names may carry extra data after a '|'. Only the part before it is
                // compared with the item name, and the first matching hotkey's number is shown.
                if (hk.ItemName.Split(new char[] { '|' })[0] == item.Name)
                {
                    s.hotKeyTaste.SetActive(true);
                    s.hotKeyTaste.transform.GetChild(0).GetComponent<Text>().text = hk.Number.ToString();
                    break;
                }
            }

            x++;
            z++;



            // The equipped weapon is marked by matching the item name against the weapon object's
            // name.
            if (playerScript.waffe)
            {
                if (item.Name == playerScript.waffe.name)
                {
                    slot.transform.GetChild(2).transform.GetChild(1).GetComponent<Image>().enabled=true;
                }
            }
                 
        }

    }

    /// <summary>
    /// Called repeatedly while a slot is dragged. The first call records the offset from the
    /// pointer and moves the slot last among its siblings so it draws on top.
    /// </summary>
    public void Dragging(int index)
    {
        if (!dragging)
        {
            initialPos = Slots[index].transform.position - Input.mousePosition;
            dragging = true;
            rt = Slots[index];
            rt.gameObject.transform.SetSiblingIndex(Slots.Count);
        }

        // Follows the pointer with the recorded offset, then clamps the slot inside the panel. x
        // runs from 0 to panel width minus slot width; y runs from 0 down to minus panel height
        // plus slot height.
        rt.transform.position = initialPos + Input.mousePosition;

        if (rt.anchoredPosition.x < 0) rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);
        if (rt.anchoredPosition.x > thisRect.rect.width- rt.rect.width) rt.anchoredPosition = new Vector2(thisRect.rect.width - rt.rect.width, rt.anchoredPosition.y);
        if (rt.anchoredPosition.y > 0) rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 0);
        if (Mathf.Abs(rt.anchoredPosition.y) > thisRect.rect.height- rt.rect.height) rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -thisRect.rect.height+ rt.rect.height);

       

        int closest = getClosest(index);
        // 666 is getClosest's marker for no cell near enough. No new action starts while a
        // moveSlot run is still reordering.
        if (index != closest && closest!=666 && !reordering)
        {
            dragSlotReactsTo = Slots[index].GetComponent<Slots>().Item.ReactsTo;

            // Two items with the same positive ReactsTo can combine, so both are tinted light blue
            // and the target is remembered instead of shifting slots. ReactsTo 0 never combines.
            if (dragSlotReactsTo>0 && dragSlotReactsTo == Slots[closest].GetComponent<Slots>().Item.ReactsTo)
            {
                Slots[closest].GetComponent<Image>().color = new Color(0.8f, 0.9f, 1, 1);
                Slots[index].GetComponent<Image>().color = new Color(0.8f, 0.9f, 1, 1);
                lastReactsTo = closest;
            }
            else
            {
                if (lastReactsTo != -1)
                {
                    Slots[lastReactsTo].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    Slots[index].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    lastReactsTo = -1;
                }

                // Any other nearby cell starts a reorder, and reordering blocks further ones until
                // moveSlot has placed the dragged slot.
                StartCoroutine(moveSlot(index, closest));
                reordering = true;
            }

        }
        else
        {
            // With no other cell in reach, the remembered partner loses its highlight.
            if (lastReactsTo != -1)
            {
                Slots[lastReactsTo].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                lastReactsTo = -1;
            }

        }


    }

    /// <summary>
    /// Eases the slots between the dragged slot's old cell and the target cell one cell toward the
    /// old cell, one slot per frame. It then checks whether the slot that ends up next to the
    /// target is within 3 pixels of its new cell. If so, it rewrites Slots and the index fields; if
    /// not, it starts itself again.
    /// </summary>
    IEnumerator moveSlot(int index, int closest)
    {
        int x = -1;
        if (closest > index)
        {
            x = index;
            while (x < closest)
            {
                Slots[x + 1].anchoredPosition = Vector2.Lerp(Slots[x + 1].anchoredPosition, slotpositionen[x], Time.deltaTime * speed);
                yield return null;
                x++;
            }
               

            // Example, dragging from cell 2 to cell 4: the loop eased Slots[3] toward cell 2 and
            // Slots[4] toward cell 3. Once Slots[4] is within 3 pixels of cell 3, the loop below
            // snaps both into place, shifts them down one list entry and puts the dragged slot
            // into entry 4.
            if (Vector2.Distance(Slots[closest].anchoredPosition, slotpositionen[closest - 1]) < 3)
            {
                for (int i = index; i < closest; i++)
                {
                    Slots[i + 1].anchoredPosition = slotpositionen[i];
                    Slots[i + 1].GetComponent<Slots>().index = i;

                    Slots[i] = Slots[i + 1];


                }
                reordering = false;
                Slots[closest] = rt;
                index = closest;
                rt.gameObject.GetComponent<Slots>().index = closest;

            }
            else
            {

                // Not close enough yet, so a new run repeats the easing; reordering stays true
                // meanwhile.
                StartCoroutine(moveSlot(index, closest));
            }
          
        }
        else
        {
            
            // Moving toward the start mirrors the branch above: the slots from closest to index-1
            // each shift one cell toward the end.
            x = index;

            while (x > closest)
            {
               
                Slots[x-1].anchoredPosition = Vector2.Lerp(Slots[x - 1].anchoredPosition, slotpositionen[x], Time.deltaTime * speed);
                yield return null;
                x--;
            }

            if (Vector2.Distance(Slots[closest].anchoredPosition, slotpositionen[closest + 1]) < 3 )
            {
                for (int i = index; i > closest; i--)
                {
                    Slots[i - 1].anchoredPosition = slotpositionen[i];
                    Slots[i - 1].GetComponent<Slots>().index = i;
                    Slots[i] = Slots[i - 1];
                }
                Slots[closest] = rt;
                index = closest;
                rt.gameObject.GetComponent<Slots>().index = closest;
                reordering = false;
            }
            else
            {

                StartCoroutine(moveSlot(index, closest));
            }
        }
 
    }

    /// <summary>
    /// Finds the cell position nearest the dragged slot's anchored position. It returns that cell
    /// only when it is under 40% of the slot width away and is not the slot's own index; otherwise
    /// it returns 666. With width 80, the slot must come within 32 pixels of a cell.
    /// </summary>
    int getClosest(int index)
    {
        float minDistance = float.PositiveInfinity;
        float distance;
        int slotNR = 0;
        int closestIndex = -1;
        foreach (Vector2 point in slotpositionen)
        {
            distance = Vector2.Distance(Slots[index].anchoredPosition, point);
            if (distance < minDistance)
            {
                minDistance = distance;
                closestIndex = slotNR;
            }
            slotNR++;
        }
        if ((minDistance <width*0.4f )&& index != closestIndex)
            return closestIndex;
        else return 666;
    }

    
    /// <summary>
    /// Run as a coroutine when a drag ends. After a 0.005 s wait it retries itself while a reorder
    /// is still running, then finishes the drag. If no drag was in progress, the call counts as a
    /// click and uses the item.
    /// </summary>
    public IEnumerator EndDragg(int index)
    {
        if (dragging)
        {
            yield return new WaitForSeconds(0.005f);
            if (!reordering)
            {
                // A highlighted partner means a combination. The target item is changed in place
                // and the dragged slot is removed from Slots, so its item is left out when the
                // inventory is rewritten below.
                if (lastReactsTo != -1)
                {
                    Slots ziel = Slots[lastReactsTo].GetComponent<Slots>();
                    // ReactsTo 1 turns the target into a symbol tablet with ReactsTo 0, so it
                    // cannot combine again.
                    if (dragSlotReactsTo == 1)
                    {
                        ziel.Item.Name = "Symboltafel";
                        ziel.Item.Beschreibung = "Marmortafel mit einem Symbolcode";
                        ziel.Item.ReactsTo = 0;
                        Slots.RemoveAt(index);
                        lastReactsTo = -1;

                        canvas1.playSound(2);
                        canvas1.ep.Add(10);
                    }
                    // ReactsTo 2 combines the Osiris, Isis and Horus fragments in two steps. The
                    // first merge names the target after the pair, judged by the slot names, and
                    // sets trinität. The merged fragment keeps ReactsTo 2, so the next merge turns
                    // it into the finished key and adds 15.
                    if (dragSlotReactsTo==2)
                    {
                        if(!trinität)
                        {
                            if (Slots[index].name == "Osiris Bruchstück" || Slots[index].name == "Isis Bruchstück")
                            {
                                if (Slots[lastReactsTo].name == "Osiris Bruchstück" || Slots[lastReactsTo].name == "Isis Bruchstück") { ziel.Item.Name = "Isis-Osiris Bruchstück"; }
                            }
                            if (Slots[index].name == "Osiris Bruchstück" || Slots[index].name == "Horus Bruchstück")
                            {
                                if (Slots[lastReactsTo].name == "Osiris Bruchstück" || Slots[lastReactsTo].name == "Horus Bruchstück") { ziel.Item.Name = "Osiris-Horus Bruchstück"; }
                            }
                            if (Slots[index].name == "Isis Bruchstück" || Slots[index].name == "Horus Bruchstück")
                            {
                                if (Slots[lastReactsTo].name == "Isis Bruchstück" || Slots[lastReactsTo].name == "Horus Bruchstück") { ziel.Item.Name = "Isis-Horus Bruchstück"; }
                            }
                            Slots.RemoveAt(index);
                            trinität = true;
                        }
                        else
                        {
                            ziel.Item.Name = "Schlüssel der Trinität";
                            ziel.Item.Kategorie = "Useable";
                            ziel.Item.Beschreibung = "Schlüssel der göttlichen Dreifaltigkeit";
                            Slots.RemoveAt(index);

                            canvas1.ep.Add(15);
                        }
                        lastReactsTo = -1;
                        canvas1.playSound(2);
                        
                    }



                }

                // Rewrites the inventory in the current slot order, including any reordering and
                // removed slot, and showInventar then rebuilds the grid from it.
                inventar.InventarItems.Clear();
                int z = 0;
                foreach (RectTransform r in Slots)
                {
                    inventar.InventarItems.Add(Slots[z].gameObject.GetComponent<Slots>().Item);
                    z++;
                }
                dragging = false;
                showInventar();
            }
            else
            {
                // Still reordering, so a new run tries again after another short wait.
                StartCoroutine(EndDragg(index));
            }
        }
        else
        {
            Slots[index].gameObject.GetComponent<Slots>().Use();
        }
    }

    private void UseItemOnOther(int index, int closest, int reactsTo)
    {
    }

    /// <summary>
    /// Grows slots by 5 up to 120 and rebuilds the grid, so fewer items fit per row.
    /// </summary>
    public void increaseW()
    {
        if (width < 120)
        {
            width += 5;
        }
        showInventar();

    }

    public void decreaseW()
    {
        if (width > 50)
        {
            width -= 5;
        }
        showInventar();
    }


}

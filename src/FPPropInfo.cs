/*
 * A plain record whose values are all strings exposed through properties, with nothing parsed or
 * checked. The one setter that alters its input is Usestate, which turns null or empty into "0".
 * ToString prints the fields as one line of text.
 */
using System;

public class FPPropInfo
{

    /// <summary>
    /// Every field stays null until its property is set; the empty constructor assigns nothing.
    /// </summary>
    private string pid;

    private string usestate;

    private string pchips;

    private string pstones;

    private string poristones;

    private string bonuscharms;

    private string bonuschips;

    private string timelen;

    private string name;

    private string purpose;

    /// <summary>
    /// Backs the FirstBonus property; it and usestate are the two fields ToString leaves out.
    /// </summary>
    private string first_bonus;

    private string upid;

    private string type;

    private string buydate;

    private string deaddate;

    private string today;

    private string uid;

    private string createdate;

    private string deadline;

    private string usertime;

    private string amount;

    private string status;

    public FPPropInfo()
    {
    }

    public String Pid
    {
        get { return pid; }
        set { pid = value; }
    }

    public String Usestate
    {
        get { return this.usestate; }
        set
        {
            // After any assignment the getter returns "0" rather than null or empty; a field that
            // was never set is still null.
            if (string.IsNullOrEmpty(value))
            {
                this.usestate = "0";
            }
            else
            {
                this.usestate = value;
            }
        }
    }

    public String Pchips
    {
        get { return pchips; }
        set { pchips = value; }
    }

    public String Pstones
    {
        get { return pstones; }
        set { pstones = value; }
    }

    public String Poristones
    {
        get { return poristones; }
        set { poristones = value; }
    }

    public String Bonuscharms
    {
        get { return bonuscharms; }
        set { bonuscharms = value; }
    }

    public String Bonuschips
    {
        get { return bonuschips; }
        set { bonuschips = value; }
    }


    public String FirstBonus
    {
        get { return first_bonus; }
        set { first_bonus = value; }
    }

    public String Timelen
    {
        get { return timelen; }
        set { timelen = value; }
    }

    public String Name
    {
        get { return name; }
        set { name = value; }
    }

    public String Purpose
    {
        get { return purpose; }
        set { purpose = value; }
    }

    public String Upid
    {
        get { return upid; }
        set { upid = value; }
    }


    public String Type
    {
        get { return type; }
        set { type = value; }
    }

    public String Buydate
    {
        get { return buydate; }
        set { buydate = value; }
    }

    public String Deaddate
    {
        get { return deaddate; }
        set { deaddate = value; }
    }

    public String Today
    {
        get { return today; }
        set { today = value; }
    }

    public String Uid
    {
        get { return uid; }
        set { uid = value; }
    }

    public String Createdate
    {
        get { return createdate; }
        set { createdate = value; }
    }

    public String Deadline
    {
        get { return deadline; }
        set { deadline = value; }
    }

    public String Usertime
    {
        get { return usertime; }
        set { usertime = value; }
    }

    public String Amount
    {
        get { return amount; }
        set { amount = value; }
    }

    public String Status
    {
        get { return status; }
        set { status = value; }
    }

    public override string ToString()
    {
        // Placeholders 0–19 map in order to the 20 arguments that follow, so adding a field means
        // adding both a placeholder and an argument at matching positions.
        return string.Format("[FPPropInfo: pid={0}, pchips={1}, pstones={2}, poristones={3}, bonuscharms={4}, bonuschips={5}, timelen={6}, name={7}, purpose={8}, upid={9}, type={10}, buydate={11}, deaddate={12}, today={13}, uid={14}, createdate={15}, deadline={16}, usertime={17}, amount={18}, status={19}]", pid, pchips, pstones, poristones, bonuscharms, bonuschips, timelen, name, purpose, upid, type, buydate, deaddate, today, uid, createdate, deadline, usertime, amount, status);
    }
}

/*
 * Shows one ranking row. Player is plain data, and assigning _Player writes the name, the
 * comma-formatted golds and the prize into the three texts. Assigning null leaves them unchanged.
 */
using UnityEngine;
using UnityEngine.UI; 
public class HallBastTopPlayer : MonoBehaviour {
    public class Player {
        public string name = string.Empty;
        public long golds;
        public string prize = string.Empty;
    }

    public UnityEngine.UI.Text namelabel;
    public UnityEngine.UI.Text goldslabel;
    public UnityEngine.UI.Text prizelabel;

    private Player _player;
    public Player _Player {
        get {
            return _player;
        }
        set {
            _player = value;
            if (_player != null) {
                namelabel.text = _player.name;
                goldslabel.text = NumberUtil.formatAddDou(_player.golds.ToString());
                prizelabel.text = _player.prize;
            }
        }
    }
    // Use this for initialization
    void Start() {

    }
}

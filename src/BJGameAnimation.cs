/*
 * An empty component: it has no members, so attaching it adds no behaviour.
 */
using UnityEngine;
public class BJGameAnimation : MonoBehaviour
{
}

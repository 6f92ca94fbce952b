// A plain stand-in for Unity: 2D bodies, box colliders, the box cast and the physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    internal List<BoxCollider2D> contacts = new List<BoxCollider2D>();
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);

    // How deep this box, centred on the transform, and a box at center overlap on each axis;
    // zero where they touch, negative where they are apart.
    internal Vector2 Overlap(Vector2 center, Vector2 otherSize)
    {
        Vector2 apart = (Vector2)transform.position - center;
        return new Vector2((size.x + otherSize.x) / 2 - Mathf.Abs(apart.x), (size.y + otherSize.y) / 2 - Mathf.Abs(apart.y));
    }
}

public class Collision2D
{
    // The other one.
    public Collider2D collider;
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider;
}

public static class Physics2D
{
    const float Slop = 0.0001f;
    public static Vector2 gravity = new Vector2(0, -9.81f);

    static bool Beyond(Vector2 depth, float least) => depth.x > least && depth.y > least;

    // The first collider on a layer in layerMask that the box overlaps somewhere on its way from
    // origin along direction for distance.
    public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
    {
        Vector2 center = origin + direction * (distance / 2);
        var swept = new Vector2(size.x + Mathf.Abs(direction.x) * distance, size.y + Mathf.Abs(direction.y) * distance);
        return new RaycastHit2D
        {
            collider = Host.Components<BoxCollider2D>(Host.objects).FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
                && Beyond(c.Overlap(center, swept), 0))
        };
    }

    // One step for each body with a box collider: gravity, then x and y in turn, each pushed out
    // of solid colliders; then the enter calls for what it newly touches.
    internal static void Step()
    {
        List<BoxCollider2D> boxes = Host.Components<BoxCollider2D>(Host.objects);
        foreach (BoxCollider2D box in boxes)
        {
            Rigidbody2D body = box.gameObject.GetComponent<Rigidbody2D>();
            if (body == null)
            {
                continue;
            }
            body.velocity += gravity * (body.gravityScale * Time.deltaTime);
            for (int axis = 0; axis < 2; axis++)
            {
                Vector2 velocity = body.velocity, position = box.transform.position;
                position[axis] += velocity[axis] * Time.deltaTime;
                foreach (BoxCollider2D other in boxes)
                {
                    Vector2 depth = other.Overlap(position, box.size);
                    if (other != box && !other.isTrigger && Beyond(depth, Slop))
                    {
                        position[axis] -= Math.Sign(velocity[axis]) * depth[axis];
                        velocity[axis] = 0;
                    }
                }
                box.transform.position = position;
                body.velocity = velocity;
            }
            var touching = boxes.Where(o => o != box && Beyond(o.Overlap(box.transform.position, box.size), -Slop)).ToList();
            foreach (BoxCollider2D other in touching.Except(body.contacts))
            {
                if (other.isTrigger)
                {
                    Host.Send(new[] { box.gameObject }, "OnTriggerEnter2D", other);
                    Host.Send(new[] { other.gameObject }, "OnTriggerEnter2D", box);
                }
                else
                {
                    Host.Send(new[] { box.gameObject }, "OnCollisionEnter2D", new Collision2D { collider = other });
                }
            }
            body.contacts = touching;
        }
    }
}

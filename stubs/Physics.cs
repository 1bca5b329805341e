// Stand-in for Unity's 2D physics (the engine can't be had here): bodies move by their velocity,
// circle colliders report their contacts to the scripts of both objects. Nothing is pushed apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;

        // A force acts over one physics step.
        public void AddForce(Vector2 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => Vector2.Distance(c.transform.position, point) <= radius + c.radius).ToArray<Collider2D>();

        static CircleCollider2D[] Colliders() => Engine.Active<CircleCollider2D>().Where(c => c.enabled).ToArray();

        // A pair that starts to overlap gets OnCollisionEnter2D, or where one is a trigger
        // OnTriggerEnter2D; a pair with a trigger gets OnTriggerStay2D every frame it overlaps.
        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>())
            {
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            }
            CircleCollider2D[] all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    CircleCollider2D a = all[i], b = all[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool enter = !touching.Contains((a, b)) && !touching.Contains((b, a));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (enter)
                        {
                            a.gameObject.SendMessage("OnTriggerEnter2D", b);
                            b.gameObject.SendMessage("OnTriggerEnter2D", a);
                        }
                        a.gameObject.SendMessage("OnTriggerStay2D", b);
                        b.gameObject.SendMessage("OnTriggerStay2D", a);
                    }
                    else if (enter)
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }
    }
}

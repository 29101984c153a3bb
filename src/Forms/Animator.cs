/*
 * Eases a float toward a target: each Update closes a fixed fraction of the remaining gap and
 * returns false once it snaps, so callers stop ticking then.
 */
using System;

namespace SinKey.Forms
{
    internal class Animator
    {
        private float _current;
        private float _target;
        private float _speed;

        public Animator(float start, float speed = 0.2f)
        {
            _current = start;
            _target = start;
            _speed = speed;
        }

        public void SetTarget(float target)
        {
            _target = target;
        }

        public bool Update()
        {
            if (Math.Abs(_current - _target) < 0.01f)
            {
                _current = _target;
                return false;
            }
            // With speed 0.2, going from 0 toward 1 gives 0.2, then 0.36, then 0.488.
            _current += (_target - _current) * _speed;
            return true;
        }

        public float Current => _current;
    }
}

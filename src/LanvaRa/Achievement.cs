/*
 * Serializable achievement definition that combines data set in the inspector (id,
 * platform-dependent service id, required count, comparison type, incremental flag) with a counter
 * set at runtime, and works out the unlocked state and a percentage progress by comparing that
 * counter with the required count.
 */
using UnityEngine;

namespace LanvaRa
{
    [System.Serializable]
    public class Achievement
	{
        #region Fields

        [SerializeField]
        private string _id;

        /// <summary>
        /// Not serialized, so it starts at 0 on every load and changes only through CurrentCount.
        /// </summary>
        private int _currentCount;

        [SerializeField]
        private int _requiredCount;

        [SerializeField]
        PlatformDependentData _gsId;

        [SerializeField]
        private ConditionType _condition;
        
        [SerializeField]
        private bool _incremental;

        #endregion


        #region Properties

        public string Id
        {
            get { return _id; }
        }

        public int CurrentCount
        {
            get
            {
                return _currentCount;
            }

            set
            {
                _currentCount = value;
            }
        }

        public int RequiredCount
        {
            get { return _requiredCount; }
        }
        
        public string GsId
        {
            get { return _gsId.Value; }
        }

        public ConditionType Condition
        {
            get { return _condition; }
        }

        public bool Incremental
        {
            get { return _incremental; }
        }

		
        /// <summary>
        /// Less and LessOrEqual also require a nonzero count, so an untouched 0 never meets a
        /// below-target goal; unknown conditions fall back to Equal. With required 5 and Less: a
        /// count of 3 gives true, 0 gives false and 5 gives false.
        /// </summary>
        public bool Unlocked
		{
			get
            {
                switch (_condition)
                {
                    case ConditionType.Equal:
                        return _currentCount == _requiredCount;
                    case ConditionType.Greater:
                        return _currentCount > _requiredCount;
                    case ConditionType.Less:
                        return _currentCount < _requiredCount && _currentCount != 0;
                    case ConditionType.GreaterOrEqual:
                        return _currentCount >= _requiredCount;
                    case ConditionType.LessOrEqual:
                        return _currentCount <= _requiredCount && _currentCount != 0;
                    default:
                        return _currentCount == _requiredCount;
                }
			}
		}


        /// <summary>
        /// Float percentage. Equal, Greater and GreaterOrEqual use count/required×100, so 3 of 4
        /// gives 75. The Less conditions invert this to required/count×100, so required 5 with
        /// count 10 gives 50, rising to 100 as the count drops to 5. Results can exceed 100, and a
        /// zero divisor yields infinity or NaN rather than an exception.
        /// </summary>
        public float Progress
        {
            get
            {
                switch (_condition)
                {
                    case ConditionType.Equal:
                        return (float)_currentCount / _requiredCount * 100.0f;
                    case ConditionType.Greater:
                        return (float)_currentCount / _requiredCount * 100.0f;
                    case ConditionType.Less:
                        return (float)_requiredCount / _currentCount * 100.0f;
                    case ConditionType.GreaterOrEqual:
                        return (float)_currentCount / _requiredCount * 100.0f;
                    case ConditionType.LessOrEqual:
                        return (float)_requiredCount / _currentCount * 100.0f;
                    default:
                        return (float)_currentCount / _requiredCount * 100.0f;
                }
            }
        }
        #endregion
    }
}

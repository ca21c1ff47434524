/*
 * Answers ground-motion queries from a table of duration, magnitude and velocity rows, which is
 * loaded once on first use. Both finders locate the row that matches the starting velocity and
 * walk forward until the requested duration or magnitude is covered. They then return a new row
 * holding the difference from the start row and the end row's velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlgGroundTable:CCTableEnity
{
	[CCTableCol]
	public float duration;

	[CCTableCol]
	public float magnitude;

	[CCTableCol]
	public float velocity;

    static private AlgGroundTable[] tables_;

    /// <summary>
    /// Maps each whole speed k, counting down from 60, to the first row whose floored velocity is
    /// at most k; this assumes that velocity falls along the rows.
    /// </summary>
    static private Dictionary<float, int> velecityIndexDic_;

    public const float MaxVelecity = 60f;
    public const float MinVelecity = 0.2088f;

    public const float MinDuration = 8.3499f;
    public const float MinMagnitude = 92.5171f;

    const float FinalDuration = 16.0373f;
    const float FinalMagnitude = 93.08f;
    const float FinalVelocity = 0.01f;

    static void createTables()
    {
        if(tables_ == null)
        {
            tables_ = CCEntityFactory.createBySource<AlgGroundTable>("Data/Tables/Algorithm/AlgGroundTable");
            velecityIndexDic_ = new Dictionary<float, int>();

            float k = MaxVelecity;

            for(int i = 0;i < tables_.Length;i++)
            {
                // Each row can claim at most one key, and keys are used in order 60, 59, 58 and so
                // on; a key that is never reached is absent, and looking it up throws
                // KeyNotFoundException.
                if(Mathf.Floor(tables_[i].velocity) <= k)
                {
                    velecityIndexDic_.Add(k, i);
                    k -= 1;
                }
            }
        }
    }

    static public AlgGroundTable findByDuration(float velocity, float duration)
    {
        if(velocity > MaxVelecity)
        {
            throw new UnityException("AlgGroundTable::findByDuration velocity must >" + MaxVelecity);
        }

        AlgGroundTable.createTables();

        // Speeds from 0.2088 up to 60 use the table; slower speeds fall through to a result with
        // zero magnitude and zero velocity.
        if(velocity >= MinVelecity)
        {
            float temp = Mathf.Floor(velocity);
            int startIndex = velecityIndexDic_[temp];
            // A bucket runs from the row for floor(velocity) to the row for the next lower speed,
            // and for speeds under 1 it runs to the last row. For example, 12.7 uses keys 12 and
            // 11.
            int endIndex = temp - 1f < 0f ? (tables_.Length - 1) : velecityIndexDic_[temp - 1f];
            int currentIndex = endIndex - 1;
            // The first row in the bucket that is not faster than the input becomes the start row;
            // if there is none, the row at endIndex - 1 is used.
            for(int j = startIndex;j < endIndex;j++)
            {
                if(tables_[j].velocity <= velocity)
                {
                    currentIndex = j;
                    break;
                }
            }
            
            AlgGroundTable currentResult = tables_[currentIndex];

            int resultIndex = tables_.Length - 1;
            AlgGroundTable result = tables_[resultIndex];
            for(int i = currentIndex;i < tables_.Length;i++)
            {
                AlgGroundTable table = tables_[i];
                // FinalVelocity adds 0.01 of slack; if no row covers the request, the last row of
                // the table is the result.
                if(table.duration - currentResult.duration + FinalVelocity >= duration)
                {
                    result = table;
                    resultIndex = i;
                    break;
                }
            }

            // Example: the start row has duration 3.0 and magnitude 40, and the first row with
            // duration of at least 4.99 has magnitude 55 and velocity 9; a request of 2 then
            // returns magnitude 15 and velocity 9.
            return new AlgGroundTable() { duration = duration, magnitude = result.magnitude - currentResult.magnitude, velocity = result.velocity};
        }


        return new AlgGroundTable() { duration = duration, magnitude = 0f, velocity = 0f, };
    }

    /// <summary>
    /// Uses the same search as findByDuration, with magnitude as the target; the returned duration
    /// is the end row's total minus the start row's.
    /// </summary>
    static public AlgGroundTable findByMagnitude(float velocity, float magnitude)
    {
        if(velocity > MaxVelecity)
        {
            throw new UnityException("AlgGroundTable::findByDuration velocity must >" + MaxVelecity);
        }
        
        AlgGroundTable.createTables();

        if(velocity >= MinVelecity)
        {
            float temp = Mathf.Floor(velocity);
            int startIndex = velecityIndexDic_[temp];
            int endIndex = temp - 1f < 0f ? (tables_.Length - 1) : velecityIndexDic_[temp - 1f];
            int currentIndex = endIndex - 1;
            for(int j = startIndex; j < endIndex; j ++)
            {
                if(tables_[j].velocity <= velocity)
                {
                    currentIndex = j;
                    break;
                }
            }
            
            AlgGroundTable currentResult = tables_[currentIndex];

            int resultIndex = tables_.Length - 1;
            AlgGroundTable result = tables_[resultIndex];
            for(int i = currentIndex; i < tables_.Length; i ++)
            {
                AlgGroundTable table = tables_[i];
                if(table.magnitude - currentResult.magnitude + FinalVelocity >= magnitude)
                {
                    result = table;
                    resultIndex = i;
                    break;
                }
            }

            return new AlgGroundTable() { duration = result.duration - currentResult.duration, magnitude = magnitude, velocity = result.velocity};
        }


        return new AlgGroundTable() { duration = 0f, magnitude = magnitude, velocity = 0f,};
    }
}

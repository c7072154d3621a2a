using UnityEngine;
using System;

/// <summary>
/// Gives back one heart per 30 minutes up to maxHeart. Heart -1 means endless and is never counted.
/// The constructor catches up on time passed since the moment Seve stored.
/// </summary>
public class RollbackHeart
{
	//в минутах
	private const int rollbackMinutes = 30;//время восстановления одного сердца
	//в каком прогрессе время до следующего пополнения сердца (когда убпавает минимум 1 сердце)
	private int secondsUntilNextRestored;
	public const int maxHeart = 5;//максимальное количество сердец
	//когда в последний раз было проверено время для корректности в расчетах
	private DateTime startTime;//выступает точкой начала состояния secondsUntilNextRestored. После присвоения (расчитывается как раз для обратного отсчета) от secondsUntilNextRestored отнимается просчитываемое время (DateTime.Now)

	public RollbackHeart()
	{
		//1.смотрим была восстановлена стартовая жизнь (-1)
		//2.смотрим жизни заполнены
		//в обоих случаях ничего не делаем
		if((StaticUserData.Heart != -1) && (StaticUserData.Heart < maxHeart))
		{
			//получаем прошлое время
			DateTime fromTime = Load();
			//сколько со времени последней игры прошло минут (точнее обращение к RollbackHeart, т.к.(Раункбек) сразу обращается к конструктору))
			int currMinutePassed = HowMuchMinutesPassed(fromTime);

			//если прошло достаточно времени для полного восстановления, значит выдаем полную жизнь
			if(currMinutePassed >= minutFullRB)
			{
				// During the first LoadData, StaticUserData has no RollbackHeart yet. The Heart
				// setter then saves the value without calling SetRollback.
				StaticUserData.Heart = maxHeart;
			}
			else if(currMinutePassed >= rollbackMinutes)
			{
				//если времени прошло все-таки больше, чем нужно для 1 сердца, значит его нужно восстановить
				int minuteRecover = HowMuchRecover(currMinutePassed);

				//корректность
				if(StaticUserData.Heart + minuteRecover >= maxHeart)
				{
					StaticUserData.Heart = maxHeart;
				}
				//восстановление жизни
				else if(minuteRecover > 0)
				{
					StaticUserData.Heart += minuteRecover;//значения совпадают, сформированные упрощением начислений
					//тк возможно остались лишние минуты, то возможно нужно остаточное время на следующую выдачу
					int remainedTime = currMinutePassed % (rollbackMinutes * minuteRecover);
					// Those minutes are spent on the next heart: 5 spent leaves 25 minutes.
					secondsUntilNextRestored = (rollbackMinutes - remainedTime)*60;
					// The stored time moves on to where the next heart's minutes began, so a restart doesn't count them again.
					Seve(remainedTime);
					
					//критично. обновляем время, потому что в любой момент может изменяться StaticUserData.Heart и secondsUntilNextRestored
					startTime = currentTime;
				}
			}
			//если нужно высчитывать остаток (тоесть не 0 прошло с момента запуска предыдущего приложения)
			else if(rollbackMinutes - currMinutePassed >= 0)
			{
				// Example: 12 minutes passed leaves 18 minutes, stored as 1080 seconds.
				int rollbackHeartMinutesLeft = rollbackMinutes - currMinutePassed;
				secondsUntilNextRestored = rollbackHeartMinutesLeft*60;

				//критично. обновляем время, потому что в любой момент может изменяться StaticUserData.Heart и secondsUntilNextRestored
				startTime = currentTime;
			}
		}
	}

	//сколько минут нужно, чтобы сердца восстановились до максимума
	private int minutFullRB 
	{
		get
		{
			//30 минут на 1 сердце * 5 сердец
			return 150;
		}
	}

	//текущее время
	private DateTime currentTime
	{
		get
		{
			return DateTime.Now;
		}
	}

	//сбрасывает RollbackHeart. Сохраняет текущее время в DateTime.Now в качестве времени последнего запуска
	public void SetRollback()
	{
		// Only a counting heart value below the maximum starts a new 30-minute period. Full or
		// endless sets -1, meaning no countdown.
		if(StaticUserData.Heart > -1 && StaticUserData.Heart < maxHeart)
		{
			Seve();
			//устанавливаем старовую точку
			startTime = currentTime;
			//устанавливаем следующую выработку в 30 минут
			secondsUntilNextRestored = rollbackMinutes*60;
		}else
		{
			secondsUntilNextRestored = -1;
		}
	}

	//сколько секунд осталось до того, чтобы выработать сердце
	public int GetRemainSeconds()
	{
		//все время, которое с последней игры наилось на сколько секунд нужно уменьшить
		// Each second is counted once: the start point moves on by the seconds taken off.
		int secondsPassed = HowMuchSecondsPassed(startTime);
		secondsUntilNextRestored -= secondsPassed;
		startTime = startTime.AddSeconds(secondsPassed);

		if(secondsUntilNextRestored <= 0)
		{
			Debug.Log("Да Я суда зашоль");
			//добиваем сердца
			StaticUserData.Heart++;
			//счищаем остаток
			secondsUntilNextRestored = 0;
			//сбрасываем rollback
			SetRollback();
		}
		return secondsUntilNextRestored;
	}

	//сохраняем текущее время
	public void Seve(int minutesSpent = 0)
	{
		// Stored as DateTime.ToBinary text under the key "DateTime" and read back with FromBinary
		// in Load; minutesSpent already counted toward the next heart put the moment that far back.
		PlayerPrefs.SetString("DateTime", System.DateTime.Now.AddMinutes(-minutesSpent).ToBinary().ToString());
	}

	//загружает последнее время раункбека
	private DateTime Load()
	{
		// The constructor calls this only when Heart is not -1 and is below maxHeart.
		long temp = Convert.ToInt64(PlayerPrefs.GetString("DateTime"));
		DateTime tempdate = DateTime.FromBinary(temp);
		return tempdate;
	}

	//сколько минут прошло с момента последнего запуска раункбека
	private int HowMuchMinutesPassed(DateTime fromTime)
	{
		TimeSpan timeSpan = currentTime.Subtract(fromTime);

		// The cast truncates: 29 minutes 59 seconds counts as 29 minutes.
		return (int)timeSpan.TotalMinutes;
	}

	//сколько секунд прошло с момента последнего запуска раункбека
	private int HowMuchSecondsPassed(DateTime fromTime)
	{
		TimeSpan timeSpan = currentTime.Subtract(fromTime);

		return (int)timeSpan.TotalSeconds;
	}

	//вычисляем сколько шагов восстановления прошло с последней игры
	private int HowMuchRecover(int minute)
	{
		//30 минут восстановление 1 сердца = 1
		int tempStep = minute / rollbackMinutes;

		return tempStep;
	}
}

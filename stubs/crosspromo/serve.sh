#!/usr/bin/env bash
# Stand-in for the cross-promotion server: points crosspromo.example at this machine and serves this folder
# on 127.0.0.1:80 in the background: android/icondata/ is the game list, icons/ the blank icons.
grep -q " crosspromo.example" /etc/hosts || echo "127.0.0.1 crosspromo.example" >> /etc/hosts
nohup python3 -m http.server 80 --bind 127.0.0.1 --directory "$(dirname "$0")" > /dev/null 2>&1 &
sleep 1
